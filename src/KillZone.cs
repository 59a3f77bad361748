using UnityEngine;

/// <summary>
/// Kills any Entity inside its trigger and records the last victim until it comes back to life.
/// </summary>
public class KillZone : MonoBehaviour
{
	public int m_itypeDeath;
	public bool m_bkilled = false;
	
	private NinjaMomie.Entity m_entity;
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Victim resurrected: clear the record so the zone can report a new kill.
		if(m_entity!=null && !m_entity.m_bkill)
		{
			m_bkilled = false;
			m_entity = null;
		}
	}
	
	public bool entityKilledIsPlayer(Character_Controller _player)
	{
		if(m_entity!=null && _player==m_entity)
			return true;
		
		return false;
	}
	
	//kill le joueur ( ou une entitie s'il a les composant nessecaire )
	void OnTriggerStay(Collider other)
	{
		NinjaMomie.Entity entity = other.gameObject.GetComponent("Entity") as NinjaMomie.Entity;
		
		// Only living entities are killed, so kill() runs once per death, not every stay frame.
		if(entity!=null && !entity.m_bkill)
		{
			m_entity = entity;
			
			m_bkilled = true;
			
			entity.kill(m_itypeDeath);
		}
	}
}
