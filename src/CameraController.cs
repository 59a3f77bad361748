/*
 * Keeps the camera centred on the player in x and y and draws the on-screen overlay: a game clock,
 * a counter of unlocked chains, a full-screen fade, a short "Revenge !!!" banner and the scene
 * name. The clock is read from and written back to PlayerPrefs under "TimerGame" every frame, so
 * it carries over between scenes. Other scripts trigger effects through launchShake, revenge,
 * launchFadeIn or launchFadeOut and the sound helpers; a fade's end is read once through
 * isFadeTerminated.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
	public GUIStyle			m_styleTextTimer;
	public GUIStyle			m_styleCounterKey;
	public GUIStyle			m_styleNameScene;
	public GUIStyle			m_styleRevenge;
	public Texture			m_fade;	
	
	public string			m_sznameScene;
	/// <summary>
	/// When false the clock neither advances nor is drawn, and the key counter is hidden too.
	/// </summary>
	public bool				m_bgameTime = true;
	/// <summary>
	/// Keeps the fade texture drawn at its current alpha after the fade has finished.
	/// </summary>
	public bool				m_bmaintainfade;
	
	private Character_Controller		m_player;
	
	private bool				m_bshake;
	private bool				m_bfade;
	private bool				m_bfadeTerminated = true;	
	
	private float				m_ftimerShake;
	private float				m_fpowerShake;
	private float				m_ftimerGame;	
	private float				m_ftimerNameScene = 2f;
	private float				m_frevengeTimer;
	
	private Color				m_colorText;
	private Color				m_colorFade;
	
	/// <summary>
	/// Fade direction: +1 darkens toward opaque, -1 clears toward transparent.
	/// </summary>
	private int					m_isensFade = -1;
	private int					m_inumberKeyUnlock;
	
	public AudioClip			m_soundRevenge;
	
	// Use this for initialization
	void Start ()
	{
		m_player = GameObject.FindGameObjectWithTag("Player").GetComponent("Character_Controller") as Character_Controller;
		
		m_bshake = false;
		m_bfade = false;
		
		m_ftimerShake = 0f;
		m_fpowerShake = 0f;
		m_ftimerGame = PlayerPrefs.GetFloat("TimerGame");
		
		m_colorText = Color.white;	
		
		// Each scene opens by fading from opaque to clear.
		launchFadeOut();

		// Update counter Keys
		m_inumberKeyUnlock = 0;
		
		// Counts PlayerPrefs keys Chain1 to Chain5 holding 1 or more; updateCounterKey repeats
		// this when a chain changes.
		for(int idKey = 0; idKey < 5; idKey++)
		{
			if(PlayerPrefs.GetInt("Chain" + (idKey+1)) >= 1)
			{
				m_inumberKeyUnlock++;
			}
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Only x and y follow the player; z is kept, so the camera's depth offset stays fixed.
		Vector3 v3CameraPos = transform.position;
		v3CameraPos.x = m_player.transform.position.x;
		v3CameraPos.y = m_player.transform.position.y;
		transform.position = v3CameraPos;
		
		if(m_bshake)
		{
			m_ftimerShake -= Time.deltaTime;
			
			if(m_ftimerShake > 0f)
			{
				// Shaking tilts the camera about z by a new random angle within plus or minus the
				// power each frame, then resets it to level when time runs out.
				transform.rotation = Quaternion.Euler(0f, 0f, Random.Range(-m_fpowerShake, m_fpowerShake));
			}
			else
			{
				m_bshake = false;
				m_ftimerShake = 0f;
				m_fpowerShake = 0f;	
				transform.rotation = Quaternion.Euler(0f, 0f, 0f);
			}
		}
		
		if(m_frevengeTimer > 0f)
		{
			m_frevengeTimer -= Time.deltaTime;
		}
		
		if(m_bgameTime)
		{
			m_ftimerGame += Time.deltaTime;
		}
		
		PlayerPrefs.SetFloat("TimerGame", m_ftimerGame);
	}
	
	public void launchShake(float _ftime, float _fpower)
	{
		m_bshake = true;
		
		m_ftimerShake = _ftime;
		m_fpowerShake = _fpower;
	}
	
	public void stopShake()
	{
		m_bshake = false;
		
		m_ftimerShake = 0f;
		m_fpowerShake = 0f;		
	}
	
	public void revenge()
	{
		// The same 2.5 seconds drives both the shake and the banner drawn in OnGUI.
		m_frevengeTimer = 2.5f;
		launchShake(m_frevengeTimer, 1f);
		
		audio.PlayOneShot(m_soundRevenge);
	}
	
	public void launchSound(AudioClip _audio)
	{
		audio.PlayOneShot(_audio);
	}
	
	public void launchFadeIn()
	{
		m_isensFade = 1;
		m_colorFade.a = 0f;
		launchFade();
	}
	
	public void launchFadeOut()
	{
		m_isensFade = -1;
		m_colorFade.a = 1f;
		launchFade();
	}
	
	private void launchFade()
	{
		m_bfade = true;
		m_bfadeTerminated = false;
	}
	
	public bool isFadeTerminated()
	{
		// Reading a finished fade clears the flag, so it reports true only once per fade.
		if(m_bfadeTerminated)
		{
			m_bfadeTerminated = false;
			return true;
		}
		
		return false;
	}
	
	// Update counter Keys
	public void updateCounterKey()
	{		
		m_inumberKeyUnlock = 0;
		
		for(int idKey = 0; idKey < 5; idKey++)
		{
			if(PlayerPrefs.GetInt("Chain" + (idKey+1)) >= 1)
			{
				m_inumberKeyUnlock++;
			}
		}
	}
	
	void OnGUI()
	{
		if(m_bfade)
		{
			// Alpha changes by deltaTime on each OnGUI call, so a fade covers the full 0 to 1
			// range and then stops.
			m_colorFade.a += Time.deltaTime * m_isensFade;
			
			if ((m_isensFade == 1 && m_colorFade.a >= 1f) || (m_isensFade == -1 && m_colorFade.a <= 0f))
			{
				m_bfade = false;
				m_bfadeTerminated = true;
			}
		}
		
		if(m_bmaintainfade || m_bfade)
		{			
			m_fade.anisoLevel = 0;
	        Graphics.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), m_fade, new Rect(0f, 0f, Screen.width, Screen.height), 0, 0, 0, 0, m_colorFade);
		}
		
		if(m_bgameTime)
		{
			// E.g. 75.42 seconds gives 1 minute, 15 seconds and 42 hundredths, shown as "01'' 15'
			// 42".
			int iTimer = (int)m_ftimerGame;
			
			int iTimerMin = iTimer / 60;
			int iTimerSec = iTimer - iTimerMin * 60;
			int iTimerCentieme = (int)((m_ftimerGame - (int)m_ftimerGame) * 100);
			
			string szTimerMin = iTimerMin.ToString();
			string szTimerSec = iTimerSec.ToString();
			string szTimerCentieme = iTimerCentieme.ToString();
			
			if(iTimerMin < 10)
			{
				// Adding the int 0 to a string concatenates, padding single digits with a leading
				// "0".
				szTimerMin = 0 + iTimerMin.ToString();
			}
			
			if(iTimerSec < 10)
			{
				szTimerSec = 0 + iTimerSec.ToString();
			}
			
			if(iTimerCentieme < 10)
			{
				szTimerCentieme = 0 + iTimerCentieme.ToString();
			}
			
			string szFinalText = szTimerMin + "'' " + szTimerSec + "' " + szTimerCentieme;
			
			// The x offset roughly centres the label by its character count times a fraction of
			// the font size.
			GUI.Label(new Rect(Screen.width * 0.5f - ( szFinalText.Length * 0.15f * m_styleTextTimer.fontSize),
							   Screen.height * 0.025f,
							   Screen.width, Screen.height), szFinalText, m_styleTextTimer);
			
			// Update counter Key
			if(m_inumberKeyUnlock > 0)
			{
				string szTextCounterKey = m_inumberKeyUnlock + "/ 5";
				
				GUI.Label(new Rect(Screen.width * 0.95f - ( szTextCounterKey.Length * 0.15f * m_styleCounterKey.fontSize),
							   Screen.height * 0.90f,
							   Screen.width, Screen.height), szTextCounterKey, m_styleCounterKey);
			}
		}
		
		if(m_frevengeTimer > 0f)
		{			
			string szRevenge = "Revenge !!!";
					
			GUI.Label(new Rect(Screen.width * (Random.Range(4, 5) * 0.1f) - ( szRevenge.Length * (Random.Range(2, 3) * 0.1f) * m_styleNameScene.fontSize), 
						   Screen.height * 0.2f,
						   Screen.width, Screen.height), szRevenge, m_styleRevenge);
		}
		
		if(m_colorText.a > 0f)
		{
			// The scene name stays fully opaque for 2 seconds, then its alpha drops by deltaTime
			// per call until it reaches 0 and the label stops drawing.
			if(m_ftimerNameScene > 0f)
			{				
				m_ftimerNameScene -= Time.deltaTime;	
			}
			else
			{
				m_colorText.a -= Time.deltaTime;	
				
				m_styleNameScene.normal.textColor = m_colorText;
			}
			
			GUI.Label(new Rect(Screen.width * 0.5f - ( m_sznameScene.Length * 0.2f * m_styleNameScene.fontSize), 
							   Screen.height * 0.2f,
							   Screen.width, Screen.height), m_sznameScene, m_styleNameScene);
		}
	}
}
