/*
 * Shows the saved TimerGame seconds as minutes, seconds and hundredths in the text mesh.
 */
using UnityEngine;

public class TimeGameText : MonoBehaviour
{
	public TextMesh m_textMesh;

	private void Start ()
	{
		int l_totalSecond = (int)PlayerPrefs.GetFloat("TimerGame");
		int l_minute = (l_totalSecond/60);
		int l_second = l_totalSecond - l_minute*60;

		// The fraction after whole seconds, truncated to hundredths.
		int l_centieme = (int)((PlayerPrefs.GetFloat("TimerGame") - l_totalSecond)*100.0f);

		// E.g. 125.37 shows as 2'' 5' 37.
		m_textMesh.text = l_minute + "'' " + l_second + "' " + l_centieme;
	}
	
	private void Update ()
	{
	
	}
}
