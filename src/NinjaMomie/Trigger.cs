/*
 * Counts how many colliders tagged m_sztagTriggered are inside this trigger, adding one on enter
 * and removing one on exit through virtual hooks that subclasses extend.
 */
using UnityEngine;

namespace NinjaMomie
{
	public class Trigger : MonoBehaviour
	{
		public int		m_inumberCollide;
		public string	m_sztagTriggered =  string.Empty;
		
		private void Start ()
		{
		
		}
		
		private void Update ()
		{
		
		}

		void OnTriggerEnter(Collider other) 
		{	
			if(other.gameObject.tag == m_sztagTriggered)
			{
				triggerEnter();
			}
		}

		void OnTriggerExit(Collider other) 
		{	
			if(other.gameObject.tag == m_sztagTriggered)
			{
				triggerExit();
			}
		}

		protected virtual void	triggerEnter()
		{
			m_inumberCollide ++;
		}

		protected virtual void	triggerExit()
		{
			m_inumberCollide --;
		}

		public bool isInCollide()
		{
			// Overlaps are counted, so two tagged objects give 2, then 1 after one leaves, and
			// this stays true.
			return m_inumberCollide > 0;
		}

		public int numberCollide()
		{
			return m_inumberCollide;
		}
	}
}
