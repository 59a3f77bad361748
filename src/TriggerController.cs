/*
 * When a tagged collider enters, counts it and, unless the player's m_bkill is set, calls dashEnd
 * on the player with m_idirection.
 */
using UnityEngine;

public class TriggerController : NinjaMomie.Trigger
{
	private Character_Controller	m_player;
	public int						m_idirection;
	
	private void Start ()
	{
		m_player = GameObject.FindGameObjectWithTag("Player").GetComponent("Character_Controller") as Character_Controller;	
	}
	
	private void Update ()
	{
	
	}

	protected override void triggerEnter()
	{
		base.triggerEnter();

		if(!m_player.m_bkill)
		{
			m_player.dashEnd(m_idirection);
		}
	}
}
