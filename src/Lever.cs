using UnityEngine;
using NinjaMomie;

/// <summary>
/// Each use flips the handle 180 degrees and toggles every linked leverable.
/// </summary>
public class Lever : NinjaMomie.Actionnable
{
	public GameObject m_lever;
	public Leverable[] m_linkedLeverable;
	
	// Use this for initialization
	void Start ()
	{
		base.start();
	}
	
	// Update is called once per frame
	void Update ()
	{
		base.update();
	}
	
	// fonction appeler des qu'une interractionner est activer
	public override void onActivated()
	{
		base.onActivated();
		
		// Exact quaternion compare; any other rotation counts as "not flipped".
		if(m_lever.transform.rotation == Quaternion.AngleAxis(180, Vector3.up))
			m_lever.transform.rotation = Quaternion.AngleAxis(0, Vector3.up);
		else
			m_lever.transform.rotation = Quaternion.AngleAxis(180, Vector3.up);
		
		foreach (Leverable leverable in m_linkedLeverable)
		{
			leverable.m_bactive = !leverable.m_bactive;
			
			if(leverable.m_bactive)
				leverable.Activated();
			else
				leverable.Deactivated();
		}
	}
}
