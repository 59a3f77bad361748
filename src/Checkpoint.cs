/*
 * Sarcophagus checkpoint that the player activates; onActivated makes it the respawn point through
 * setCheckpoint, which turns the previous one off. on plays the activation animation and blocks
 * further activation, and Update then switches to the lit loop when that animation ends. off shows
 * the first activation frame and makes it activatable again.
 */
using UnityEngine;
using NinjaMomie;

public class Checkpoint : Actionnable
{
    public GameObject m_parent;
    private Animation2D m_animation;

    /*--------------------------------------*/
    void Start()
    {
        base.start();
        this.m_animation = this.m_parent.GetComponent("Animation2D") as Animation2D;
        // Only the player's linked checkpoint stays on at scene start.
        if (this.m_player.m_linkedCheckpoint != this)
        {
            this.off();
        }
    }

    /*--------------------------------------*/
    void Update()
    {
        base.update();
        // The check against the activation name keeps the lit loop from being set again on every
        // frame.
        if (!this.m_bactionnable && m_animation.getCurrentAnimationName() == "sarcophage_activation")
        {
            if (this.m_animation.m_bend)
            {
                m_animation.setAnimation("sarcophage_on");
            }
        }
    }

    /*--------------------------------------*/
    public void on()
    {
        m_animation.setAnimation("sarcophage_activation");
        m_bactionnable = false;
    }

    /*--------------------------------------*/
    public void off()
    {
        m_animation.setOneFrameAnimation("sarcophage_activation", 0);
        this.m_bactionnable = true;
    }

    /*--------------------------------------*/
    public override void onActivated()
    {
        base.onActivated();
        this.m_player.setCheckpoint(this);
    }
}
