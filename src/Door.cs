/*
 * Slides the object from its start position to start plus the opening offset when activated, and
 * back when deactivated, shaking the camera each frame it moves. Activated and Deactivated only
 * raise the moving flag, and Update does the motion. A sound cooldown shared by all doors lets
 * doors switched together play the sound once.
 */
using UnityEngine;

public class Door : NinjaMomie.Leverable
{
	public Vector3 m_v3offsetOpening;
	
	private bool m_bchangingState = false;
	
	public bool m_bdoorReinitable = false;

	private CameraController m_camera;
	
	private static float m_ftimerLaunchSound;
	
	/// <summary>
	/// The one door that runs the shared cooldown down, so that it counts once a frame.
	/// </summary>
	private static Door m_doorTimer;
	
	void Start ()
	{
		base.start();
		
		if(!m_bdoorReinitable)
			m_breinitable = false;
			
		m_camera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent("CameraController") as CameraController;
		
		m_v3initPosition = transform.position;
	}
	
	void Update ()
	{
		base.update();
		
		if(m_bchangingState)
		{
			Vector3 v3position = transform.position;
			
			if(m_bactive)
			{
				// The offset is covered per second, so a full opening takes about one second
				// whatever its length.
				v3position += m_v3offsetOpening * Time.deltaTime;
				
				transform.position = v3position;
				
				Vector3 v3distanceInit = transform.position - m_v3initPosition;
				Vector3 v3distanceMax = m_v3offsetOpening + m_v3initPosition - m_v3initPosition;
				
				// Stops once the door is farther from its start than the offset's length, then
				// snaps exactly onto the open point.
				if(v3distanceInit.sqrMagnitude > v3distanceMax.sqrMagnitude)
				{
					m_bchangingState = false;
					transform.position = m_v3initPosition + m_v3offsetOpening;
				}
			}
			else
			{
				v3position -= m_v3offsetOpening * Time.deltaTime;
				
				transform.position = v3position;
				
				// Closing ends within 0.1 units of the start, since 0.01 is that distance squared.
				if((transform.position - m_v3initPosition).sqrMagnitude <= 0.01f)
				{
					m_bchangingState = false;
					transform.position = m_v3initPosition;
				}
			}
			
			m_camera.launchShake(0.1f, 0.5f);
		}
		
		
		// Whichever door updates first claims the shared timer; if that door is destroyed, Unity's
		// null check lets another door claim it.
		if(!m_doorTimer)
			m_doorTimer = this;
		
		if(m_ftimerLaunchSound > 0.0f && m_doorTimer == this)
			m_ftimerLaunchSound -= Time.deltaTime;
	}
	
	public override void Activated()
	{
		base.Activated();	
		
		m_bchangingState = true;
		
		if(m_soundActivation != null && m_ftimerLaunchSound <= 0.0f)
		{
			m_ftimerLaunchSound = 0.5f;
			
			m_camera.audio.PlayOneShot(m_soundActivation);
		}
	}
	
	public override void Deactivated()
	{
		base.Deactivated();	
		
		m_bchangingState = true;
		
		if(m_soundActivation != null && m_ftimerLaunchSound <= 0.0f)
		{
			m_ftimerLaunchSound = 0.5f;
			
			m_camera.audio.PlayOneShot(m_soundActivation);
		}
	}
}
