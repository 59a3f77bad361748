using UnityEngine;

/// <summary>
/// Removes its own object once its animation ends.
/// </summary>
public class Fx : MonoBehaviour
{
	public Animation2D m_animation;
	public Transform m_fxVanish;
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(m_animation.m_bend)
			Destroy(gameObject);
	}
}
