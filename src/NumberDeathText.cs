using UnityEngine;

public class NumberDeathText : MonoBehaviour
{
	public TextMesh m_textMesh;
	
	// Use this for initialization
	void Start ()
	{
		// "PlayerDeath" reads as 0 when never saved.
		m_textMesh.text = "Mort : " + PlayerPrefs.GetInt("PlayerDeath");
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
