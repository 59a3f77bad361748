/*
 * Cycles a flame trap: it rests on frame 0 for m_ffrequency seconds, plays the flame animation
 * with the kill zone and light on, then plays it reversed with the kill zone off and returns to
 * frame 0. Traps not linked to a lever loop forever; lever-linked ones run one cycle per switch.
 */
using UnityEngine;

public class FlamesLauncher : NinjaMomie.Leverable
{
	public Animation2D m_animation;
	public KillZone m_killzone;
	public Light m_light;
	public float m_foffset;
	
	private float m_fcurrentTimer;
	private bool m_breversed = false;
	
	public bool m_blinkToLever;
	public float m_ffrequency = 5.0f;
	
	// Use this for initialization
	void Start ()
	{
		m_fcurrentTimer = m_ffrequency;
		
		m_animation.setOneFrameAnimation("flames", 0);
		
		m_killzone.collider.enabled = false;
		m_light.enabled = false;
		
		if(!m_blinkToLever)
			m_bactive = true;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(!m_bactive)
			return;
		
		// m_foffset delays only the first cycle, since it is used up here and never restored.
		if(m_foffset > 0.0f)
		{
			m_foffset -= Time.deltaTime;
			return;
		}
		
		if(!m_breversed)
		{
			if(m_animation.getCurrentFrame() == 0)
			{
				if(m_fcurrentTimer <= 0.0f)
				{
					m_animation.setAnimation("flames");
					m_fcurrentTimer = m_ffrequency;
					
					m_killzone.collider.enabled = true;
					m_light.enabled = true;
				}
				else
					m_fcurrentTimer -= Time.deltaTime;
			}
			else if(m_animation.m_bend)
			{
				m_breversed = true;
				m_animation.setReversedAnimation("flames");
				
				m_killzone.collider.enabled = false;
			}
		}
		else if(m_animation.m_bend)
		{
			m_breversed = false;
			m_animation.setOneFrameAnimation("flames", 0);
			
			m_light.enabled = false;
			
			if(m_blinkToLever)
				m_bactive = false;
		}
	}
	
	public override void Activated()
	{
		base.Activated();
		
		// Zeroing the timer makes the next update fire at once instead of waiting a full period.
		if(m_blinkToLever)
			m_fcurrentTimer = 0.0f;
	}
	
	public override void Deactivated()
	{
		base.Deactivated();
		
		if(m_blinkToLever)
			m_fcurrentTimer = 0.0f;
	}
}
