using UnityEngine;

/// <summary>
/// Spins 10 degrees per frame, so speed depends on frame rate.
/// </summary>
public class LameCirculaire : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		transform.Rotate(new Vector3(0.0f, 0.0f, 10.0f));
	}
}
