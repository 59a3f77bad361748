/*
 * Caches the player controller and start position once, then each frame calls the reinit hook
 * while the player's m_bresurect flag is set; subclasses override start, update and reinit.
 */
using UnityEngine;

namespace NinjaMomie
{
	public class Reinitable : MonoBehaviour
	{
		protected Character_Controller	m_player;

		protected Vector3 m_v3initPosition;

		protected bool	m_breinitable;

		private void Start ()
		{
			start();
		}

		protected virtual void start()
		{
			m_player = GameObject.FindGameObjectWithTag("Player").GetComponent("Character_Controller") as Character_Controller;
			m_v3initPosition = transform.position;

			m_breinitable = true;
		}
		
		private void Update ()
		{
			update();
		}

		protected virtual void update()
		{
			if(m_player.m_bresurect)
			{
				reinit();
			}
		}
		
		protected virtual void reinit()
		{
		}
	}
}
