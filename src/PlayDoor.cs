using UnityEngine;

/// <summary>
/// Swaps the parent's texture while something is inside the trigger.
/// </summary>
public class PlayDoor : NinjaMomie.Trigger
{
	public Texture m_textureDoorOff;
	public Texture m_textureDoorOn;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	protected override void triggerEnter()
	{
		base.triggerEnter();
		
		transform.parent.renderer.material.mainTexture = m_textureDoorOn;
	}
	
	protected override void triggerExit()
	{
		base.triggerExit();
		
		transform.parent.renderer.material.mainTexture = m_textureDoorOff;
	}
}
