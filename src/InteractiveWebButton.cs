using UnityEngine;

/// <summary>
/// Opens m_szlink in the browser when the player interacts.
/// </summary>
public class InteractiveWebButton : NinjaMomie.Actionnable
{
	public string m_szlink;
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
		
		Application.OpenURL(m_szlink);
	}
}
