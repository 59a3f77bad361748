using UnityEngine;

/// <summary>
/// Leverable wall moved by a PathWaypoint on the same object; shakes the camera while moving.
/// </summary>
public class MovableWall : NinjaMomie.Leverable
{
	private CameraController m_camera;
	private PathWaypoint m_path;
	private bool m_bsoundLaunched = false;
	
	private static float m_ftimerLaunchSound;
	
	// The one wall that runs the shared cooldown down, so that it counts once a frame.
	private static MovableWall m_wallTimer;
	
	// Use this for initialization
	void Start ()
	{
		base.start();
		
		m_camera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent("CameraController") as CameraController;
		m_path = transform.GetComponent("PathWaypoint") as PathWaypoint;
	}
	
	// Update is called once per frame
	void Update ()
	{
		base.update();
		
		if(m_path!=null && m_bactive && m_path.m_bworks)
		{
			// Sound plays once per run of the path, reset only on reinit.
			if(!m_bsoundLaunched && m_soundActivation != null && m_ftimerLaunchSound <= 0.0f)
			{
				m_ftimerLaunchSound = 0.5f;
				m_bsoundLaunched = true;
				m_camera.audio.PlayOneShot(m_soundActivation);
			}
			
			m_camera.launchShake(0.1f, 0.5f);
		}
		
		if(!m_wallTimer)
			m_wallTimer = this;
		
		if(m_ftimerLaunchSound > 0.0f && m_wallTimer == this)
			m_ftimerLaunchSound -= Time.deltaTime;
	}
	
	protected override void reinit()
	{
		base.reinit();
		
		m_bsoundLaunched = false;
		
		transform.position = m_v3initPosition;
		m_path.reinit();
		// m_path is used without a null check here, unlike in Update.
	}
}
