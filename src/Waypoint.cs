/*
 * Serializable data holding a position and a float timer, editable in the Unity inspector.
 */
using UnityEngine;

[System.Serializable]
public class Waypoint
{
	public float	m_ftimerStay;
	public Vector3	m_position;
	
	private void Start ()
	{
	
	}
	
	private void Update ()
	{
	
	}
}
