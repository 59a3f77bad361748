using UnityEngine;

public class TimeGameText : MonoBehaviour
{
	public TextMesh m_textMesh;

	private void Start ()
	{
		int l_minute = (int)PlayerPrefs.GetFloat("TimerGame");
		int l_second = (l_minute/60);
		int l_minuteFinal = l_minute - l_second*60;

		// Fractional part of the stored seconds, scaled to hundredths.
		int l_centieme = (int)((PlayerPrefs.GetFloat("TimerGame") - l_minute)*100.0f);

		// The variable names are swapped: l_second holds whole minutes and l_minuteFinal the
		// leftover seconds, e.g. 125.37 shows as 2'' 5' 37.
		m_textMesh.text = l_second + "'' " + l_minuteFinal + "' " + l_centieme;
	}
	
	private void Update ()
	{
	
	}
}
