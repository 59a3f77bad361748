/*
 * Draws the title menu with immediate-mode GUI: a background, a new-game button and a second large
 * button, a foreground texture, then four small link buttons. Later draws appear on top, so the
 * foreground texture overlays the two large buttons.
 */
using UnityEngine;

public class Menu : MonoBehaviour
{
	public Texture m_background;
	public Texture m_foreground;
	public GUIStyle m_styleTaldavex;
	public GUIStyle m_styleFacebook;
	public GUIStyle m_stybelleRex;
	public GUIStyle m_styleDraneRex;
	public GUIStyle m_styleButtonNew;
	public GUIStyle m_styleButtonQuit;
	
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
		GUI.DrawTexture(new Rect(Screen.width * 0.5f - m_background.width * 0.5f, Screen.height * 0.5f - m_background.height * 0.5f, m_background.width, m_background.height), m_background);
		
		if (GUI.Button(new Rect(Screen.width * 0.325f, Screen.height * 0.3f, 400, 150), string.Empty, m_styleButtonNew))
		{		
			// Clears every saved key, including chain unlocks and the death count, so a new game
			// starts from nothing before the first room loads.
			PlayerPrefs.DeleteAll();
			Application.LoadLevel("NM_Room_1");
		}
		
		if (GUI.Button(new Rect(Screen.width * 0.325f, Screen.height * 0.55f, 400, 150), string.Empty, m_styleButtonQuit))
		{		
			Application.OpenURL("https://social.example/pages/game");
		}
		
		GUI.DrawTexture(new Rect(Screen.width * 0.5f - m_foreground.width * 0.5f, Screen.height * 0.5f - m_foreground.height * 0.5f, m_foreground.width, m_foreground.height), m_foreground);
		
		// Link buttons are fixed 100-pixel squares placed at screen fractions 0.7 and 0.79; below
		// about 1111 pixels of width the 0.09 gap is under 100 pixels and they overlap.
		if (GUI.Button(new Rect(Screen.width * 0.7f, Screen.height * 0.35f, 100, 100), string.Empty, m_styleFacebook))
		{		
			Application.OpenURL("https://social.example/pages/game");
		}
		
		if (GUI.Button(new Rect(Screen.width * 0.79f, Screen.height * 0.35f, 100, 100), string.Empty, m_styleDraneRex))
		{		
			Application.OpenURL("http://gameblog.news.example/");
		}
		
		if (GUI.Button(new Rect(Screen.width * 0.7f, Screen.height * 0.5f, 100, 100), string.Empty, m_stybelleRex))
		{		
			Application.OpenURL("http://www.news.example/");
		}
		
		if (GUI.Button(new Rect(Screen.width * 0.79f, Screen.height * 0.5f, 100, 100), string.Empty, m_styleTaldavex))
		{		
			Application.OpenURL("https://social.example/pages/studio");
		}
	}
}
