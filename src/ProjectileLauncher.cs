/*
 * Waits out an initial delay, then spawns a copy of m_projectile at this transform every
 * m_ftimerLaunched seconds with its velocity set to m_v3forceLaunched.
 */
using UnityEngine;

public class ProjectileLauncher : MonoBehaviour
{
	public GameObject	m_projectile;
	public float		m_ftimerLaunched;
	public float		m_ftimerOffset;
	public Vector3		m_v3forceLaunched;

	private float		m_fcurrentTimerLaunched;

	private void Start ()
	{
	}
	
	private void Update ()
	{
		if(m_ftimerOffset > 0.0f)
		{
			m_ftimerOffset -= Time.deltaTime;

			if(m_ftimerOffset < 0.0f)
			{
				m_ftimerOffset = 0.0f;
				// Zeroing the countdown makes the first projectile spawn on the frame after the
				// delay ends.
				m_fcurrentTimerLaunched = 0.0f;
			}
		}
		else
		{
			if(m_fcurrentTimerLaunched <= 0.0f)
			{
				GameObject l_projectile = Instantiate(m_projectile, transform.position, transform.rotation) as GameObject;

				l_projectile.rigidbody.velocity = m_v3forceLaunched;
				m_fcurrentTimerLaunched = m_ftimerLaunched;
			}
			else
			{
				m_fcurrentTimerLaunched -= Time.deltaTime;
			}
		}
	}
}
