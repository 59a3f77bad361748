using UnityEngine;

namespace NinjaMomie
{
	/// <summary>
	/// Something switched on and off by levers or locks; reinit turns it off when allowed.
	/// </summary>
	public class Leverable : Reinitable
	{
		public bool m_bactive;
		public AudioClip m_soundActivation;
		
		/// <summary>
		/// Private static: shared across all leverables of this base class, a one-second sound
		/// cooldown.
		/// </summary>
		private static float m_ftimerLaunchSound;
		
		/// <summary>
		/// The one leverable that runs the shared cooldown down, so that it counts once a frame.
		/// </summary>
		private static Leverable m_leverableTimer;
		
		// Use this for initialization
		void Start ()
		{
			m_bactive = false;
			
			base.start();
		}
		
		// Update is called once per frame
		void Update ()
		{
			base.update();
			
			if(!m_leverableTimer)
				m_leverableTimer = this;
			
			if(m_ftimerLaunchSound > 0.0f && m_leverableTimer == this)
				m_ftimerLaunchSound -= Time.deltaTime;
		}
	
		/// <summary>
		/// Calls Deactivated, so a derived override also runs on reinit.
		/// </summary>
		protected override void reinit()
		{
			if(m_breinitable)
				Deactivated();
		}
	
		public virtual void Activated()
		{
			m_bactive = true;
			
			if(m_soundActivation != null && m_ftimerLaunchSound <= 0.0f)
			{
				audio.PlayOneShot(m_soundActivation);
				m_ftimerLaunchSound = 1.0f;
			}
		}
		
		public virtual void Deactivated()
		{
			m_bactive = false;
			
			if(m_soundActivation != null && m_ftimerLaunchSound <= 0.0f)
			{
				audio.PlayOneShot(m_soundActivation);
				m_ftimerLaunchSound = 1.0f;
			}
		}
	}
}
