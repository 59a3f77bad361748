/*
 * When activated, saves the target position's x and y to PlayerPrefs, starts the camera fade and
 * stops game time; each later frame lowers the camera audio volume and loads m_sznameScene once
 * the volume is zero and the fade is done.
 */
using UnityEngine;

public class WarpZone : NinjaMomie.Actionnable
{ 
	public string		m_sznameScene;
	public Vector3		m_v3targetPosition;
	public Checkpoint	m_linkedCheckpoint;

	private bool		m_brequestLoadLevel;

	private CameraController   		m_camera;
	
	private void Start ()
	{
		base.start();

		m_camera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent("CameraController") as CameraController;
	}

	private void Update ()
	{
		if(m_brequestLoadLevel)
		{
			if(m_camera.audio.volume <= 0.0f && m_camera.isFadeTerminated())
			{
				Application.LoadLevel(m_sznameScene);
			}

			m_camera.audio.volume -= Time.deltaTime;
		}
	}

	void OnTriggerEnter(Collider other) 
	{
		// Runs for any entering collider, not just the player, and moves the player to the linked
		// checkpoint when it differs.
		if(m_linkedCheckpoint != null && m_player.m_linkedCheckpoint != m_linkedCheckpoint)
		{
			m_player.setCheckpoint(m_linkedCheckpoint);
		}

		if(other.gameObject.tag == "Player" && m_bactionnable)
		{
			m_player.m_fxActionnable.renderer.enabled = true;
		}
	}

	public override void onActivated()
	{
		base.onActivated();

		PlayerPrefs.SetFloat("PosX", m_v3targetPosition.x);
		PlayerPrefs.SetFloat("PosY", m_v3targetPosition.y);

		m_brequestLoadLevel = true;
		m_camera.launchFadeIn();
		m_camera.m_bmaintainfade = true;
		m_camera.m_bgameTime = false;
	}
}
