/*
 * Plays a random clip through the main camera's CameraController, then waits out that clip's
 * length before picking another, so tracks play back to back.
 */
using UnityEngine;

public class RandomMusic : MonoBehaviour
{
	public AudioClip[]	m_listMusic;
	public int			m_inumberMusic;

	private float		m_ftimerCurrentMusic;
	private int			m_icurrentMusic;

	private CameraController   		m_camera;

	private void Start ()
	{
		m_camera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent("CameraController") as CameraController;
		playRandomMusic();
	}
	
	private void Update ()
	{
		if(m_ftimerCurrentMusic <= 0.0f)
		{
			playRandomMusic();
		}
		else
		{
			m_ftimerCurrentMusic -= Time.deltaTime;
		}
	}

	private void playRandomMusic()
	{
		// Integer Range excludes its max: with 3, the index is 0, 1 or 2, and can repeat the
		// previous track.
		m_icurrentMusic = Random.Range(0, m_inumberMusic);
		m_camera.launchSound(m_listMusic[m_icurrentMusic]);

		m_ftimerCurrentMusic = m_listMusic[m_icurrentMusic].length;
	}
}
