/*
 * Shows m_bubbleBox's renderer when a tagged collider enters and hides it on exit; it starts
 * hidden.
 */
using UnityEngine;

public class TriggerManji : NinjaMomie.Trigger
{
	public GameObject m_bubbleBox;
	
	private void Start ()
	{
		m_bubbleBox.renderer.enabled = false;
	}

	private void Update ()
	{
	
	}

	protected override void	triggerEnter()
	{
		base.triggerEnter();

		m_bubbleBox.renderer.enabled = true;
	}

	protected override void	triggerExit()
	{
		base.triggerExit();

		m_bubbleBox.renderer.enabled = false;
	}
}
