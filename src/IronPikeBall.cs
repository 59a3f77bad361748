using UnityEngine;

/// <summary>
/// On reinit, stops and returns to its start position; base.reinit() is not called.
/// </summary>
public class IronPikeBall : NinjaMomie.Reinitable
{
	// Use this for initialization
	void Start ()
	{
		base.start();
	}
	
	// Update is called once per frame
	void Update ()
	{
		base.update();
	}
	
	protected override void reinit()
	{
		rigidbody.velocity = new Vector3(0.0f, 0.0f, 0.0f);
		
		transform.position = m_v3initPosition;
	}
}
