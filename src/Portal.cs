using UnityEngine;

/// <summary>
/// Teleports the player to m_portal on use.
/// </summary>
public class Portal : NinjaMomie.Actionnable
{
	public GameObject m_portal;
	
	// fonction appeler des qu'une interractionner est activer
	public override void onActivated()
	{
		base.onActivated();
		
		m_player.transform.position = m_portal.transform.position;
	}
}
