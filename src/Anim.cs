using UnityEngine;

/// <summary>
/// Settings for one sprite animation: frames load from Resources under m_szpath, speed scales the
/// frame timer.
/// </summary>
[System.Serializable]
public class Anim
{
	public string m_szpath;
	public float m_fspeed = 1.0f;
	public bool m_bloop = true;


	// Use this for initialization
	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
	
	}
}
