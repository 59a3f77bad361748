using UnityEngine;

namespace NinjaMomie
{
	/// <summary>
	/// Base for anything a KillZone can kill; a killed entity is frozen in place until resurect().
	/// </summary>
	public class Entity : MonoBehaviour
	{
		public string m_szname;
		public float m_fspeed=30.0f;
		public float m_fmaxSpeed = 5.0f;
		
		public bool m_bkill = false;
		public bool m_bresurect=false;
		
		// Use this for initialization
		void Start ()
		{
		}
	
		// Update is called once per frame
		void Update ()
		{
			// Velocity is zeroed every frame while killed so nothing moves a dead entity.
			if(m_bkill)
			{
				rigidbody.velocity = new Vector3(0.0f, 0.0f, 0.0f);
			}
		}
		
		//Gestion de la mort 
		public virtual void kill(int _itypeDeath)
		{
			m_bkill = true;
			
			rigidbody.velocity = new Vector3(0.0f, 0.0f, 0.0f);
			
			// On met le gravity scale a zero pour empecher la chute d'un entité en mode geler
			rigidbody.useGravity = false;
		}
		
		//Si on veux remettre une entité en vie
		public virtual void resurect()
		{
			m_bkill = false;
			m_bresurect=true;

			rigidbody.useGravity = true;
		}

		/// <summary>
		/// Order matters: a KillZone passes m_itypeDeath as a plain int matching these values.
		/// </summary>
		protected enum TYPE_DEATH
		{
			CRUSH,
			CUT,
			EMPALE,
			BURN,
			MAX_TYPE_DEATH
		}
	}
}
