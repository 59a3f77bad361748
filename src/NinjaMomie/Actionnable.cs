/*
 * Base for objects the player can activate inside a trigger volume. Unity's Start and Update call
 * the virtual start and update, so subclasses can extend setup and per-frame work. While the
 * player stays in the trigger, onActivated fires when the Action axis is negative, or without
 * input when no action is required, and a one-second lock keeps it from firing every frame.
 */
using UnityEngine;

namespace NinjaMomie
{
	public class Actionnable : MonoBehaviour
	{	
	
		protected Character_Controller			m_player;
		protected bool							m_bactionnable = true;
		public bool								m_bactionRequired = true;
		public AudioClip						m_soundActivation;
		
		private float							m_ftimerLock;
		
		void Start()
		{
			start();
		}
		
		/// <summary>
		/// Overrides have to keep this lookup, since the trigger handlers use m_player.
		/// </summary>
		protected virtual void start()
		{
			m_player = GameObject.FindGameObjectWithTag("Player").GetComponent("Character_Controller") as Character_Controller;
		}
		
		void Update()
		{
			update();
		
			Debug.Log(Input.GetAxis("Action"));
		}
		
		protected virtual void update()
		{		
			if (m_ftimerLock > 0f)
			{
				m_ftimerLock -= Time.deltaTime;
			}	
		}
		
		void OnTriggerEnter(Collider other)
	    {
			if(other.gameObject.tag == "Player" && m_bactionnable && m_bactionRequired)
			{
				// Shows the player's prompt only for objects that need the action input.
				m_player.m_fxActionnable.renderer.enabled = true;
			}
		}
		
		void OnTriggerExit(Collider other)
	    {
			if(other.gameObject.tag == "Player" && m_bactionRequired)
			{
				m_player.m_fxActionnable.renderer.enabled = false;	
			}
			
			
		}
		
		void OnTriggerStay(Collider other)
		{		
			if (m_ftimerLock <= 0f)
			{
				if(other.gameObject.tag == "Player" && m_bactionnable)
				{
					// A negative Action axis counts as pressing action; with m_bactionRequired
					// false, merely standing inside activates it.
					if(Input.GetAxis("Action") < 0f || (!m_bactionRequired))
					{	
						onActivated();
					}
				}
			}

		}
		
		public virtual void onActivated()
		{
			// Overrides that skip this base call also skip the lock and would activate on every
			// physics step.
			m_ftimerLock = 1f;
			
			if(m_soundActivation)
			{
				audio.PlayOneShot(m_soundActivation);
			}
		}
	}
}
