/*
 * Erases every saved PlayerPrefs key when this object starts.
 */
using UnityEngine;

public class Reset : MonoBehaviour
{
	private void Start ()
	{
		PlayerPrefs.DeleteAll();
	}
	
	private void Update ()
	{
	}
}
