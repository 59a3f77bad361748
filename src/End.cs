/*
 * Draws the game-over screen on each GUI pass: a centred background, a button that opens a web
 * page, and a fixed label.
 */
using UnityEngine;

public class End : MonoBehaviour
{
	public Texture m_background;
	public GUIStyle m_styleFacebook;
	public GUIStyle m_styleGameEnd;
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	void OnGUI()
    {
		// Centred by offsetting half the texture's pixel size from the screen middle, e.g. a
		// texture 1024 wide on a 1920 screen starts at x 448.
		GUI.DrawTexture(new Rect(Screen.width * 0.5f - m_background.width * 0.5f, Screen.height * 0.5f - m_background.height * 0.5f, m_background.width, m_background.height), m_background);
		
		if (GUI.Button(new Rect(Screen.width * 0.5f - 50, Screen.height * 0.6f, 100, 100), string.Empty, m_styleFacebook))
		{		
			Application.OpenURL("https://social.example/pages/game");
		}
		
		string szGameEnd = "Game Over !";
		
		GUI.Label(new Rect(Screen.width * 0.35f, Screen.height * 0.4f, Screen.width, Screen.height), szGameEnd, m_styleGameEnd);
	}
}
