/*
 * Shows a title screen whose prompt pulses while it waits for any key. A key press then fades the
 * music out and a fade texture in at one unit per second, and the linked scene loads once both are
 * complete.
 */
using UnityEngine;

public class PressAnyKey : MonoBehaviour
{
	public string m_szlinkedScene;
	public string m_szpress;
	public Texture m_fade;
	public Texture m_background;
	public GUIStyle m_stylePressAnyKey;
	public GUIStyle m_styleTitle;
	
	private int m_isensFadeText;
	
	private Color m_colorText;
	private Color m_colorFade;
	
	bool m_bkeyPressed;
	
	// Use this for initialization
	void Start ()
	{
		// Starts at -1 so the prompt fades out first; the sign flips each time alpha leaves the 0
		// to 1 range.
		m_isensFadeText = -1;
		
		m_colorFade.a = 0.0f;
		m_colorText = m_stylePressAnyKey.normal.textColor;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(!m_bkeyPressed && Input.anyKey)
			m_bkeyPressed = true;
		
		if(m_bkeyPressed)
		{
			audio.volume -= Time.deltaTime;
			
			if(m_colorFade.a >= 1.0f && audio.volume <= 0.0f)
			{
				Application.LoadLevel(m_szlinkedScene);
			}
		}
	}
	
	void OnGUI()
	{
		m_colorText.a += Time.deltaTime * m_isensFadeText;
		
		m_stylePressAnyKey.normal.textColor = m_colorText;
		
		if((m_colorText.a < 0.0f && m_isensFadeText < 0)
			|| (m_colorText.a> 1.0f && m_isensFadeText > 0))
			m_isensFadeText *= -1;
		
		GUI.DrawTexture(new Rect(0.0f, 0.0f, Screen.width, Screen.height), m_background);
		
		// Roughly centres the prompt by treating each character as 0.35 font sizes wide, e.g. 15
		// characters at size 40 shift it left 105 pixels.
		GUI.Label(new Rect(Screen.width * 0.5f - m_szpress.Length * m_stylePressAnyKey.fontSize * 0.175f, Screen.height * 0.8f, Screen.width, Screen.height), m_szpress, m_stylePressAnyKey);
		
		if(m_bkeyPressed)
		{
			if(m_colorFade.a < 1.0f)
			{
				m_colorFade.a += Time.deltaTime;
			}
			
			Graphics.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), m_fade, new Rect (0, 0, Screen.width, Screen.height), 0, 0, 0, 0, m_colorFade);
		}
	}
}
