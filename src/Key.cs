using UnityEngine;

/// <summary>
/// Pinned at its start position until placed in the lock or activated.
/// </summary>
public class Key : NinjaMomie.Actionnable
{
	public Texture2D m_keyOn;
	public GameObject m_plane;
	private Vector3 m_v3initPosition;
	public bool m_bkeyInLock = false;
	
	// Use this for initialization
	void Start ()
	{
		m_bactionRequired = false;
		
		m_v3initPosition = transform.position;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(!m_bkeyInLock)
			transform.position = m_v3initPosition;
	}
	
	public void keyInLock()
	{
		m_plane.renderer.material.mainTexture = m_keyOn;
		
		m_bkeyInLock = true;
	}
	
	// fonction appeler des qu'une interractionner est activer
	public override void onActivated()
	{
		base.onActivated();
		
		// Activation lets the key fall under gravity and frees it from the pin.
		rigidbody.useGravity = true;
		
		m_bkeyInLock = true;
	}
}
