/*
 * Relays a trigger entry to the chains in m_listChain: after the base trigger handling runs, each
 * chain is asked to check whether it now unlocks.
 */
using UnityEngine;
using NinjaMomie;

public class CheckerChainsHeart : Trigger
{
	public ChainHeart[] m_listChain;
    public bool m_bheartReleased;

	/*--------------------------------------*/
	void Start () 
	{
        
	}
	
	/*--------------------------------------*/
	void Update () 
	{
        
	}   
	
	/*--------------------------------------*/
	protected override void triggerEnter()
	{
		base.triggerEnter();

        foreach (ChainHeart chain in this.m_listChain)
        {
            chain.checkUnlock();
        }
    }

	
}
