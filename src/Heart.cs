/*
 * Activates the linked leverable once, as soon as every chain in the list reports unlocked; an
 * empty list fires on the first update.
 */
using UnityEngine;
using NinjaMomie;
public class Heart : MonoBehaviour
{
	public ChainHeart[] m_listChain;
	private bool m_breleased = false;
	public NinjaMomie.Leverable m_linkedLeverable;
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(!m_breleased)
		{
			bool bunlock = true;
			foreach (ChainHeart chain in m_listChain)
			{
				if(!chain.m_bchainUnlock)
				{
					bunlock = false;
					break;
				}
			}
			
			if(bunlock)
			{
				m_linkedLeverable.Activated();
				m_breleased = true;
			}
		}
	}
}
