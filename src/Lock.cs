/*
 * Unlocks when its trigger is entered: it seats the key, swaps the lock texture, toggles linked
 * leverables and activates linked actionnables. The unlock is saved under a chain id in
 * PlayerPrefs and replayed in Start on reload.
 */
using UnityEngine;

public class Lock : NinjaMomie.Trigger
{
	public Texture2D m_lockOn;
	public GameObject m_plane;
	public Key m_linkedKey;
	public int m_iidChainUnlock = 0;
	
	public bool m_bunlock = false;
	
	public NinjaMomie.Leverable[] m_linkedLeverable;
	public NinjaMomie.Actionnable[] m_linkedActionnable;

	private CameraController m_camera;
	// Use this for initialization
	void Start ()
	{
		// A stored 1 (unlocked, written by triggerEnter) or 2 (chain rolled up) restores the unlock.
		if(PlayerPrefs.GetInt("Chain" + m_iidChainUnlock) >= 1)
		{
			m_bunlock = true;
			
			activeInteractions();
			
			m_linkedKey.rigidbody.useGravity = true;
		}
		else
			m_linkedKey.m_bkeyInLock = false;
		
		m_camera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent("CameraController") as CameraController;
	}
	
	// Update is called once per frame
	void Update ()
	{		
	}
	
	protected override void triggerEnter()
	{
		base.triggerEnter();
		
		// The flag makes a second entry, or an entry after a restored unlock, do nothing.
		if(!m_bunlock)
		{
			m_bunlock = true;
			
			activeInteractions();
			
			PlayerPrefs.SetInt("Chain" + m_iidChainUnlock, 1);
			
			m_camera.updateCounterKey();
		}
	}

	private void activeInteractions()
	{
		m_linkedKey.keyInLock();
		
		m_plane.renderer.material.mainTexture = m_lockOn;
		
		foreach (NinjaMomie.Leverable leverable in m_linkedLeverable)
		{
			// Toggles rather than sets, so a leverable that is already active becomes inactive,
			// and listing one leverable twice cancels out.
			leverable.m_bactive = !leverable.m_bactive;
			
			if(leverable.m_bactive)
				leverable.Activated();
			else
				leverable.Deactivated();
		}
		
		foreach (NinjaMomie.Actionnable actionnable in m_linkedActionnable)
		{
			actionnable.onActivated();
		}
	}
}
