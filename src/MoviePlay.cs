/*
 * Plays a full-screen movie and loads the linked scene when Escape or Space is released, or when
 * the elapsed time passes the clip's duration.
 */
using UnityEngine;

[RequireComponent(typeof(AudioListener))]
[RequireComponent(typeof(AudioSource))]
public class MoviePlay : MonoBehaviour
{
	public string m_szlinkedScene;
	public MovieTexture movie;
	
	private float _movieTimer = 0.0f;
	
	void OnGUI()
	{
		// texture screen
		GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), movie);
		movie.Play();
		
         if (Input.GetKeyUp(KeyCode.Escape) || Input.GetKeyUp(KeyCode.Space) || movie.duration < _movieTimer)
         {
			movie.Stop();
			Application.LoadLevel(m_szlinkedScene);
         }
     }
	
	void Update()
	{
		// Elapsed time is counted here rather than read from the movie.
		_movieTimer += Time.deltaTime;
	}
}
