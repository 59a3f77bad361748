/*
 * Flickers a light by changing, at short random intervals, either its intensity or its range to a
 * random value within the configured bounds.
 */
using UnityEngine;

public class Torch : MonoBehaviour
{
	public 	Light				m_light;
	public float				m_fminIntensity;
	public float				m_fmaxIntensity;

	public float				m_fminRange;
	public float				m_fmaxRange;

	private float				m_ftimer = 0.01f;

	private void Start ()
	{
	}
	
	private void Update ()
	{
		if(m_ftimer <= 0.0f)
		{	
			if(Random.Range(0, 2) == 0)
			{
				m_light.intensity = Random.Range(m_fminIntensity, m_fmaxIntensity);
			}
			else
			{
				m_light.range = Random.Range(m_fminRange, m_fmaxRange);
			}

			// Waits 0.0075 to 0.01 seconds, so at most frame rates a change happens every frame.
			m_ftimer = Random.Range(0.0075f, 0.01f);
		}
		else
		{
			m_ftimer -= Time.deltaTime;
		}
	}
}
