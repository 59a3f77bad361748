/*
 * Freezes the parent's rigidbody on the first trigger contact, keeps it frozen for one second,
 * then destroys m_parent.
 */
using UnityEngine;

public class Projectile : MonoBehaviour
{
	public GameObject m_parent;
	
	private float m_ftimerDestroy;
	
	// Use this for initialization
	void Start ()
	{
		m_ftimerDestroy = 0.0f;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(m_ftimerDestroy > 0.0f)
		{
			m_ftimerDestroy -= Time.deltaTime;
			
			transform.parent.rigidbody.velocity = new Vector3(0.0f, 0.0f, 0.0f);
			
			if(m_ftimerDestroy <= 0.0f)
				Destroy(m_parent);
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		// The exact-zero test lets only the first contact start the timer.
		if(m_ftimerDestroy == 0.0f)
		{	
			transform.parent.rigidbody.velocity = new Vector3(0.0f, 0.0f, 0.0f);
			
			m_ftimerDestroy = 1.0f;
		}
	}
}
