/*
 * Lowers the material alpha by one per second and destroys the object once alpha reaches zero.
 */
using UnityEngine;

public class ShadowPlayer : MonoBehaviour
{
	private void Start ()
	{
	}
	
	private void Update ()
	{
		Color l_color = transform.renderer.material.color;

		l_color.a -= Time.deltaTime;

		transform.renderer.material.color = l_color;

		if(l_color.a <= 0.0f)
		{
			Destroy(gameObject);
		}
	}
}
