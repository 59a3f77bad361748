/*
 * Runs a stone-fist crusher through three phases: waiting on a countdown, falling at 40 units per
 * second to the crush point, and rising at 10 units per second back to the start. The shake, sound
 * and kill zone fire only if the shake trigger holds something when the drop begins, and only once
 * per cycle. Crushers not linked to a lever repeat forever; lever-linked ones drop once per
 * activation and go inactive on return.
 */
using UnityEngine;

public class PoingDePierre : NinjaMomie.Leverable
{
	private float m_fcurrentTimerLaunchCrushing;
	public float m_foffsetLaunchCrushing;
	public float m_ftimerLaunchCrunshing = 2.0f;
	
	public GameObject m_killZone;
	
	public Vector3 m_v3positionCrushing;
	
	public AudioClip m_soundCrushing;
	
	public NinjaMomie.Trigger m_triggerShake;
	
	public bool m_blinkToLever;
	
	private CameraController m_camera;
	
	private bool m_bcrushingLaunched = false;
	private bool m_breturnInitPostion = false;
	
	private bool m_beffectLaunched = false;
	
	// Use this for initialization
	void Start ()
	{
		base.start();
		
		// The first drop waits the period plus the offset, e.g. 2 + 0.5 = 2.5 seconds; later drops
		// wait only the period.
		m_fcurrentTimerLaunchCrushing = m_ftimerLaunchCrunshing;
		m_fcurrentTimerLaunchCrushing += m_foffsetLaunchCrushing;
		
		if(!m_blinkToLever)
			m_bactive = true;
		
		m_killZone.SetActive(false);
		
		m_camera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent("CameraController") as CameraController;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The countdown runs only while idle, so the period is the rest time between cycles, not
		// the full cycle length.
		if(m_bactive && !m_bcrushingLaunched && !m_breturnInitPostion)
		{
			if(m_fcurrentTimerLaunchCrushing <= 0.0f)
			{
				m_fcurrentTimerLaunchCrushing = m_ftimerLaunchCrunshing;
				m_bcrushingLaunched = true;

				if(m_triggerShake.isInCollide() && !m_beffectLaunched)
				{
					m_camera.launchShake(0.5f, 0.5f);
					audio.PlayOneShot(m_soundCrushing);
					
					m_beffectLaunched = true;
					
					m_killZone.SetActive(true);
				}
			}
			else
				m_fcurrentTimerLaunchCrushing -= Time.deltaTime;
		}
		
		//gestion de la chute
		if(m_bcrushingLaunched)
		{
			Vector3 v3position = this.transform.position;
			
			v3position.y -= Time.deltaTime * 40.0f;
			
			// Only y is compared, but the snap uses the whole crush offset, so x and z also jump
			// there on landing.
			if(v3position.y <= m_v3initPosition.y + m_v3positionCrushing.y)
			{
				transform.position = m_v3initPosition + m_v3positionCrushing;
				m_breturnInitPostion = true;
				m_bcrushingLaunched = false;
			}
			else
			{
				transform.position = v3position;
			}
			
			// gestion de l'effet kill du poing de pierre sur le joueur
			KillZone killZone = m_killZone.GetComponent("KillZone") as KillZone;
			
			if(killZone!=null && killZone.m_bkilled && killZone.entityKilledIsPlayer(m_player))
			{
				Vector3 v3joueur = m_player.transform.position;
				// Moves a crushed player 2 units under the fist's lowest point, e.g. start y 10
				// and crush y -6 give y 2.
				v3joueur.y = m_v3initPosition.y + m_v3positionCrushing.y - 2.0f;
				
				m_player.transform.position = v3joueur;
				
				killZone.m_bkilled = false;
			}
		}
		
		//gestion du retour du piege a sa position d'initialisation
		if(m_breturnInitPostion)
		{
			Vector3 v3position = this.transform.position;
			
			v3position.y += Time.deltaTime * 10.0f;
			
			if(v3position.y > m_v3initPosition.y)
			{
				transform.position = m_v3initPosition;
				m_breturnInitPostion = false;
				m_beffectLaunched = false;
				
				m_killZone.SetActive(false);
				
				if(m_blinkToLever)
					m_bactive = false;
			}
			else
			{
				transform.position = v3position;
			}
		}
	}
	
	public void stopCrushing()
	{
		if(m_bcrushingLaunched)
		{
			m_bcrushingLaunched = false;
			m_breturnInitPostion = true;
		}
	}
	
	public override void Activated()
	{
		base.Activated();
	}
	
	public override void Deactivated()
	{
		base.Deactivated();
		
		// Restarting the countdown means a later activation waits a full period.
		m_fcurrentTimerLaunchCrushing = m_ftimerLaunchCrunshing;
		
		if(m_blinkToLever)
			m_breturnInitPostion = true;
	}
}
