/*
 * Drives a wandering character that walks along x, pauses at random inside a safe zone and turns
 * back when its front trigger detects something. Update runs this on two timers and three
 * triggers, and updateAnimation switches the sprite to running whenever the body moves. kill
 * stores the death in PlayerPrefs under the character's name, so Start kills it again on later
 * loads and only the first death triggers the camera's revenge effect.
 */
using UnityEngine;
using NinjaMomie;

public class Adventurer : Entity
{
	enum ADVENTURER_ANIMATION
	{
		STAND = 0,
		RUN,
		DEATH,
		MAX_DASH_DIRECTION
    };

	public Trigger						m_trigerVoidInFront;
	public Trigger						m_trigerFront;
	public Trigger						m_trigerSaveZone;
	public Animation2D					m_animation;
	
	public Animation2D[]				m_blood;
	
	/// <summary>
	/// Seconds left in the current pause; while positive the character neither moves nor reacts to
	/// triggers.
	/// </summary>
	private float						m_ftimerStand;
	/// <summary>
	/// Minimum seconds of walking before another pause; it only counts down in the walking branch.
	/// </summary>
	private float						m_ftimerAfterStand;
	private bool						m_bscared;
	/// <summary>
	/// Walking direction along x, -1 for left and +1 for right; it is multiplied into the
	/// acceleration and flipped by inverseDirection.
	/// </summary>
	private int							m_isens = -1;
	
	private CameraController			m_camera;
	
	
	// Use this for initialization
	void Start ()
	{
		foreach(Animation2D anim in m_blood)
		{
			anim.enabled = false;
			anim.renderer.enabled = false;
		}
		
		m_camera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent("CameraController") as CameraController;
		
		// A stored 1 means this character died in an earlier load; the key then exists, so kill
		// skips the revenge effect.
		if(PlayerPrefs.GetInt(m_szname) == 1)
		{
			kill(0);
		}
	}

	
	// Update is called once per frame
	void Update ()
	{
		updateAnimation();
		
		if(!m_bkill)
		{	
			if (m_ftimerStand <= 0f)
			{
				Vector3 v3 = rigidbody.velocity;
				
				if(m_ftimerAfterStand <= 0f && !m_bscared && m_trigerSaveZone.isInCollide() 
					&& m_animation.getCurrentAnimationId() != (int)ADVENTURER_ANIMATION.STAND)
				{
					// Integer Random.Range excludes its maximum, so the pause lasts 1.0 to 2.9
					// seconds and the walk after it at least 0.5 to 1.9 seconds.
					m_ftimerStand = Random.Range(10, 30) * 0.1f;
					m_ftimerAfterStand =  Random.Range(5, 20) * 0.1f;
					
					m_animation.setAnimation((int)ADVENTURER_ANIMATION.STAND);
					rigidbody.velocity = new Vector3(0f, 0f, 0f);
				}
				else if(m_ftimerAfterStand <= 0f && !m_bscared && m_trigerFront.isInCollide() 
					&& m_animation.getCurrentAnimationId() == (int)ADVENTURER_ANIMATION.STAND)
				{
					// Ends the pause at once; nothing here clears the flag, so this character
					// never pauses again, and on the next frame the front trigger turns it around.
					m_bscared = true;
					m_ftimerStand = 0f;
				}
				else if(m_trigerFront.isInCollide())
				{
					inverseDirection();
				}
				else if(!m_trigerFront.isInCollide())
				{
					// Speed builds up each frame and is clamped with its sign kept, e.g. a maximum
					// of 3 and direction -1 give -3.
					v3.x += Time.deltaTime * m_fspeed * m_isens;
					
					if(Mathf.Abs(v3.x) > m_fmaxSpeed)
					{
						v3.x = m_fmaxSpeed * m_isens;
					}
					
					rigidbody.velocity = v3;
					
					m_ftimerAfterStand -= Time.deltaTime;
				}
			}
			else
			{
				m_ftimerStand -= Time.deltaTime;
				
				if (m_ftimerStand <= 0f)
				{
					// Random.Range(0, 2) returns 0 or 1, so the character turns around after half
					// of its pauses.
					if(Random.Range(0, 2) == 0)
					{
						inverseDirection();					
					}
				}
			}
		}
		else
		{
			if(m_animation.getCurrentAnimationId() != (int)ADVENTURER_ANIMATION.DEATH)
			{
				m_animation.setAnimation((int)ADVENTURER_ANIMATION.DEATH);
			}
		}		
	}
	
	private void inverseDirection()
	{	
		m_isens *= -1;
		
		// Zeroing velocity drops the old momentum, so acceleration restarts from rest in the new
		// direction.
		rigidbody.velocity = new Vector3(0f, 0f, 0f);
		rigidbody.useGravity = true;
		
		if(m_isens > 0)
		{
			transform.rotation = Quaternion.Euler(0f, 180f, 0f);
		}
		else
		{
			transform.rotation = Quaternion.Euler(0f, 0f, 0f);
		}
	}
	
	private void updateAnimation()
	{
        Vector3 v3v = rigidbody.velocity;
        // Each component is truncated toward zero, so speeds under 1 unit per second leave the
        // animation alone, e.g. x = 0.8 becomes 0. Only Update sets STAND again, when a pause
        // starts.
        Vector3 v3velo = new Vector3((int)v3v.x, (int)rigidbody.velocity.y, (int)rigidbody.velocity.z);

		if (v3velo != new Vector3(0f, 0f, 0f))
		{
			if (m_animation.getCurrentAnimationId() != (int)ADVENTURER_ANIMATION.RUN)
			{
				m_animation.setAnimation((int)ADVENTURER_ANIMATION.RUN);
			}			
		}
	}
	
	public override void kill(int _itypeDeath)
	{
		base.kill(_itypeDeath);
		
		m_animation.setAnimation((int)ADVENTURER_ANIMATION.DEATH);
		
		foreach(Animation2D anim in m_blood)
		{
			anim.enabled = true;
			anim.renderer.enabled = true;
		}
		
		// HasKey is tested before SetInt writes the key below, which limits the revenge effect to
		// the first death.
		if(!PlayerPrefs.HasKey(m_szname))
		{
			m_camera.revenge();
		}
		
		PlayerPrefs.SetInt(m_szname, 1);
	}
	
	public override void resurect()
	{
		
	}
}
