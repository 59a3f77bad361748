using UnityEngine;

/// <summary>
/// Moves the object through waypoints given as offsets from its start position.
/// </summary>
public class PathWaypoint : MonoBehaviour
{
	public Waypoint[] m_listWaypoint;
	public float m_fspeed = 1.0f;
	public bool m_bloop = true;
	public bool m_bworks = true;
	
	private int m_icurrentWaypoint = 0;
	private float m_flength = 0.5f;
	
	private NinjaMomie.Leverable m_leverable;
	
	private Vector3 m_v3normal;
	
	// Use this for initialization
	void Start ()
	{
		m_leverable = transform.GetComponent("Leverable") as NinjaMomie.Leverable;
		
		m_icurrentWaypoint = 0;
		
		m_flength = m_fspeed * 0.01f;
		
		// Converted to world positions once; calling Start again would offset them twice.
		for(int i=0; i<m_listWaypoint.Length; ++i)
		{
			m_listWaypoint[i].m_position = m_listWaypoint[i].m_position + this.transform.position;
		}
		
		// The sign of the cross product's y marks which side of the target the object is on.
		Vector3 v3 = this.transform.position - m_listWaypoint[m_icurrentWaypoint].m_position;
		
		Vector3 v3Perpendicular = new Vector3(0.0f, 0.0f, -1.0f);
		
		m_v3normal = Vector3.Cross(v3Perpendicular, v3);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(!m_bworks)
			return;
		
		if(m_leverable!=null && !m_leverable.m_bactive)
			return;
		
		// verif si on a pas trop avancer
		bool bwaypointDestinated = false;
		
		Vector3 v3 = this.transform.position - m_listWaypoint[m_icurrentWaypoint].m_position;
		
		Vector3 v3Perpendicular = new Vector3(0.0f, 0.0f, -1.0f);
		
		Vector3 v3normal = Vector3.Cross(v3Perpendicular, v3);
		
		//si les votes sont dans le sents inverse on sait qu'on a depasser l'objectif
		if(v3normal.y > 0 && m_v3normal.y < 0
			|| v3normal.y < 0 && m_v3normal.y > 0)
		{
			bwaypointDestinated = true;
		}
		
		// Also arrives when within m_fspeed*0.01 units, e.g. 0.01 at speed 1.
		if(bwaypointDestinated || v3.magnitude <= m_flength)
		{
			transform.position = m_listWaypoint[m_icurrentWaypoint].m_position;
			
			m_icurrentWaypoint++;
			
			if(m_icurrentWaypoint > m_listWaypoint.Length-1)
			{
				if(m_bloop)
				{
					m_icurrentWaypoint = 0;
				}
				else if(!m_bloop)
				{
					m_bworks = false;
					return;
				}
			}
						
			if(m_icurrentWaypoint <= m_listWaypoint.Length-1)
			{
				// Reference normal for the next leg; reversed operands with +z give the same sign
				// as the Start formula.
				v3Perpendicular = new Vector3(0.0f, 0.0f, 1.0f);
				v3 = this.transform.position - m_listWaypoint[m_icurrentWaypoint].m_position;
				m_v3normal = Vector3.Cross(v3, v3Perpendicular);
			}
		}
		else
		{
			v3.Normalize();
			this.transform.position -= v3 * Time.deltaTime * m_fspeed;
		}
	}
	
	/// <summary>
	/// Restarts at the first waypoint; the caller resets the position first.
	/// </summary>
	public void reinit()
	{
		m_bworks = true;
		
		m_icurrentWaypoint = 0;
		
		// Reference normal of the first leg, as Start computes it.
		m_v3normal = Vector3.Cross(new Vector3(0.0f, 0.0f, -1.0f), this.transform.position - m_listWaypoint[m_icurrentWaypoint].m_position);
	}
}
