/*
 * Animates a chain whose unlock state is stored in PlayerPrefs under this object's name: 1 means
 * unlocked but not yet shown, 2 means already shown. Child objects named "1", "2" and so on are
 * hidden one by one after checkUnlock accepts a 1, or all at once in Start when 2 is stored.
 */
using UnityEngine;

public class ChainHeart : MonoBehaviour
{
	/// <summary>
	/// Name of the next child to hide; the counting starts at 1.
	/// </summary>
	private int								m_icurrentIdChild = 1;
	
	public bool								m_bchainUnlock;
	private bool							m_bchainRollUp;
	private float							m_ftimerUnlockPartOfChain;
	
	// Use this for initialization
	void Start ()
	{
		if(PlayerPrefs.GetInt(transform.name) == 2)
		{
			bool bruptur = true;
			do
			{
				bruptur = true;
				
				Transform trs = transform.Find(m_icurrentIdChild.ToString());
				
				if(trs)
				{
					trs.renderer.material.color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
					m_icurrentIdChild++;
					bruptur = false;
				}
			}while(!bruptur);
			
			m_bchainUnlock = true;
			m_bchainRollUp = true;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(m_bchainUnlock)
		{
			if(!m_bchainRollUp)
			{
				if(m_ftimerUnlockPartOfChain <= 0f)
				{								
					Transform trs = transform.Find(m_icurrentIdChild.ToString());
					
					if(trs)
					{
						trs.renderer.material.color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
						m_icurrentIdChild++;
						
						// One child is hidden every 0.05 seconds, so three children are gone in
						// about 0.1 seconds.
						m_ftimerUnlockPartOfChain = 0.05f;
					}
					else
					{
						m_bchainRollUp = true;
					}
				}
				else
				{
					m_ftimerUnlockPartOfChain -= Time.deltaTime;
				}
			}
		}

	}
	
	public bool checkUnlock()
	{
		if(m_bchainUnlock)
		{
			return true;
		}
		
		if(PlayerPrefs.GetInt(transform.name) == 1)
		{
			m_bchainUnlock = true;
			// Storing 2 makes later loads hide the chain at once in Start instead of replaying the
			// animation.
			PlayerPrefs.SetInt(transform.name, 2);
			return true;
		}
		
		return false;
	}
}
