using UnityEngine;

/// <summary>
/// Reinit returns it to its start with no motion.
/// </summary>
public class PikeBall : NinjaMomie.Reinitable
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
		base.reinit();
		
		Vector3 v3velocite = new Vector3(0.0f, 0.0f, 0.0f);
		
		transform.position = m_v3initPosition;
		transform.rotation = Quaternion.identity;
		rigidbody.velocity = v3velocite;
		rigidbody.angularVelocity = v3velocite;
	}
}
