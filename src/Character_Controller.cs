/*
 * Drives the player character each frame from input and four contact triggers. It handles running
 * and jumping through the rigidbody, straight dashes that can bend once into a diagonal, wall
 * slides, and the death, fade and respawn cycle at the linked checkpoint. Update runs the physics
 * controller only while no dash direction is set, then animation, dash input and dash rotation.
 * The public dashEnd takes a direction index, stops a matching dash and picks a slide, hang or
 * stand pose from the triggers. The dash flags, the after-dash hang timer and the slide flags are
 * shared by almost every method, so their resets must stay paired.
 */
using UnityEngine;

/*----------------------------------*/
/*		  Character_Controller		*/
/*		  						    */
/*----------------------------------*/

public class Character_Controller : NinjaMomie.Entity
{
    /// <summary>
    /// Contact sensors on the right, left, down and up sides. isInCollide on these four is the only
    /// wall, floor and ceiling test this class makes, and every move, jump, dash and slide decision
    /// reads them.
    /// </summary>
    public TriggerController TriggerR;
    public TriggerController TriggerL;
    public TriggerController TriggerD;
    public TriggerController TriggerU;

    /// <summary>
    /// Index into the three per-direction bool arrays; MAX_DASH_DIRECTION is the array length, 4,
    /// not a direction. updateKeyDash compares the index with RIGHT to choose the input axis, so UP
    /// and DOWN must stay before RIGHT and LEFT.
    /// </summary>
    private enum DASH_DIRECTION
    {
        UP,
        DOWN,
        RIGHT,
        LEFT,
        MAX_DASH_DIRECTION
    };

    /// <summary>
    /// Found in Start by the MainCamera tag; used for the death sound, the death fade and the fade
    /// back on respawn.
    /// </summary>
    private CameraController m_camera;
    /// <summary>
    /// Respawn point. It must be assigned before Start, which turns it on, and Checkpoint.Start
    /// compares against it to turn every other checkpoint off.
    /// </summary>
    public Checkpoint m_linkedCheckpoint;
    public Animation2D m_animation;
    public GameObject m_fxActionnable;
    public AudioClip m_deathSound;
    public Transform m_fxDustDash;
    public Transform m_fxDustSlide;
    public Transform m_fxShadowPlayer;
    public Material m_materialShadowPlayer;

    /// <summary>
    /// Active dash directions. After a dashChange one vertical and one horizontal entry can both be
    /// true, which gives a diagonal. Any true entry makes isDashing true, and that suspends the
    /// normal physics controller in Update.
    /// </summary>
    private bool[] m_bdashDirection;
    /// <summary>
    /// Held state per direction from the last updateKeyDash. Both entries of one axis read the same
    /// input, so they go down and up together.
    /// </summary>
    private bool[] m_bkeyDashDown;
    /// <summary>
    /// True only on the frame an axis leaves zero, so dashChange reacts to a fresh press and not to
    /// a held key.
    /// </summary>
    private bool[] m_bkeyDashPressed;
    /// <summary>
    /// Set after one successful dashChange and cleared when a dash ends or on death, which allows a
    /// single bend per dash.
    /// </summary>
    private bool m_bdashDirectionChanged = false;
    private bool m_bjump;
    private bool m_bslide;
    /// <summary>
    /// False until the first slide frame stores m_fposXSlide. dashEnd clears it when a slide
    /// starts, so the wall x is captured again for each slide.
    /// </summary>
    private bool m_bslideBegin;
    /// <summary>
    /// Set once the death fade has been launched, so Update waits for the camera instead of
    /// launching it again; resurect clears it.
    /// </summary>
    private bool m_bfadeDeath;

    public  float m_fspeedDash = 20.0f;
    public  float m_fjump = 8;
    /// <summary>
    /// Seconds the character hangs still without gravity after dashEnd before timerAfterDashEnd
    /// hands control back. A jump, sideways movement or positive Vertical input ends it sooner.
    /// </summary>
    public  float m_fhangingTime = 1;
    /// <summary>
    /// kill is ignored while this is above zero. Update counts it down and tints the sprite red
    /// while it is zero or more, and resurect sets it to 0.1 s.
    /// </summary>
    private float m_finvulnerableTime;
    /// <summary>
    /// Set to 0.5 when a jump starts and spent while the jump input stays held, so a longer hold
    /// gives a higher jump.
    /// </summary>
    private float m_ftimerHeightJump;
    /// <summary>
    /// Zero means free movement, and any other value is the hang countdown started by dashEnd. The
    /// code tests it against exactly 0, so every early exit assigns 0 instead of letting it count
    /// down further.
    /// </summary>
    private float m_ftimerAfterDash;
    /// <summary>
    /// Length of the window in which dashLaunched may still start directions. m_ftimerDashLaunched
    /// is refilled to this value when a dash ends or launches, and on death.
    /// </summary>
    private float CHARACTER_CONTROLLER_TIME_FOR_LAUNCH_DASH = 0.02f;
    /// <summary>
    /// Counts down only while dashing. After 0.02 s of dashing it sits at 0, and
    /// updateDashController stops trying dashLaunched until a reset.
    /// </summary>
    private float m_ftimerDashLaunched; // pour avoir un peu de marge de manoeuvre au lancement du dash
    /// <summary>
    /// World x of the wall during a slide. It is written back to the position every slide frame, so
    /// the character stays against the wall.
    /// </summary>
    private float m_fposXSlide;
    /// <summary>
    /// Cooldown between afterimages. launchShadow spawns one only when this is at or below zero and
    /// then sets it to 0.1 s.
    /// </summary>
    private float m_ftimerShadow;

    /*--------------------------------------*/
    void Start()
    {
        // A position stored in PlayerPrefs overrides the scene placement. The keys are deleted
        // afterwards, so only the next load uses them.
        if (PlayerPrefs.HasKey("PosX"))
        {
            float x, y;
            x = PlayerPrefs.GetFloat("PosX");
            y = PlayerPrefs.GetFloat("PosY");
            this.transform.position = new Vector3(x, y, 0);

            PlayerPrefs.DeleteKey("PosX");
            PlayerPrefs.DeleteKey("PosY");
        }
        m_bdashDirection = new bool[(int)(DASH_DIRECTION.MAX_DASH_DIRECTION)];
        m_bkeyDashDown = new bool[(int)(DASH_DIRECTION.MAX_DASH_DIRECTION)];
        m_bkeyDashPressed = new bool[(int)(DASH_DIRECTION.MAX_DASH_DIRECTION)];
        for (int i = 0; i < (int)DASH_DIRECTION.MAX_DASH_DIRECTION; i++)
        {
            this.m_bdashDirection[i] = false;
            this.m_bkeyDashDown[i] = false;
            this.m_bkeyDashPressed[i] = false;
        }

        // Starts the linked checkpoint's activation animation at scene start.
        m_linkedCheckpoint.on();
        m_ftimerAfterDash = 0;
        m_ftimerDashLaunched = CHARACTER_CONTROLLER_TIME_FOR_LAUNCH_DASH;

        // The MainCamera object must carry a CameraController component; otherwise m_camera is
        // null for the death and respawn calls.
        m_camera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent("CameraController") as CameraController;
    }
    /*--------------------------------------*/

    /*--------------------------------------*/
    void Update()
    {
        // resurect sets this to true. Clearing it here at the top of each frame keeps it true only
        // until the next Update.
        this.m_bresurect = false;
        if (!this.m_bkill && !this.m_bfadeDeath)
        {
            // Normal movement is skipped while any dash direction is active, so it does not
            // overwrite the dash velocity.
            if (!this.isDashing())
            {
                this.updatePhysicController();

                // stop la gravitée si on vient de finir un dash, le temps de patienter avant de reprendre le controle du personnage
                if (this.m_ftimerAfterDash == 0)
                {
                    this.rigidbody.useGravity = true;
                }
                else
                {
                    this.rigidbody.velocity = new Vector3(0, 0, 0);
                    this.rigidbody.useGravity = false;
                }
            }
            // Animation reads the dash state before updateDashController changes it this frame.
            // Rotation runs last, so the pose follows any direction added or dropped this frame.
            this.updateAnimation();
            this.updateDashController();
            this.updateDashRotation();
        }
        else if (this.m_bkill && this.m_animation.m_bend)
        {
            // The respawn sequence starts only after the death animation has finished. The first
            // frame launches a held camera fade-in, later frames wait for it to end, and then the
            // character respawns at the checkpoint.
            this.rigidbody.velocity = new Vector3(0, 0, 0);

            if (!this.m_bfadeDeath)
            {
                m_camera.launchFadeIn();
                m_camera.m_bmaintainfade = true;

                m_bfadeDeath = true;
            }
            else if (this.m_bfadeDeath && this.m_camera.isFadeTerminated())
            {
                this.resurect();
            }
        }
        // Holding Delete respawns the character at the checkpoint on every frame the key is held,
        // whether alive or dead.
        if (Input.GetKey(KeyCode.Delete))
        {
            this.resurect();
        }

        // The count stops once it is negative. Example: after resurect sets 0.1, about six frames
        // at 60 fps are tinted red, then the value drops below zero and the sprite stays white.
        if (this.m_finvulnerableTime >= 0)
        {
            this.m_finvulnerableTime -= Time.deltaTime;
        }
        if (this.m_finvulnerableTime < 0)
        {
            this.m_animation.renderer.material.color = Color.white;
        }
        else
        {
            this.m_animation.renderer.material.color = Color.red;
        }

        // Toggles protection once each time I is pressed while Control is held.
        if (Input.GetKey(KeyCode.LeftControl) && Input.GetKeyDown(KeyCode.I))
        {
            // float.MaxValue keeps protection on with no end, because subtracting a frame's
            // deltaTime from it leaves the float unchanged.
            if (this.m_finvulnerableTime > 0)
            {
                this.m_finvulnerableTime = 0;
                this.m_animation.renderer.material.color = Color.white;
            }
            else
            {
                this.m_finvulnerableTime = float.MaxValue;
                this.m_animation.renderer.material.color = Color.red;
            }
        }
    }
    /*--------------------------------------*/

    /*--------------------------------------*/
    public override void kill(int _itypeDeath)
    {
        // Hits are ignored while protection time is above zero, which gives a short grace period
        // after respawn.
        if (this.m_finvulnerableTime <= 0)
        {
            base.kill(_itypeDeath);

            if (this.m_deathSound)
            {
                this.m_camera.launchSound(this.m_deathSound);
            }

            // Any type outside 0 to 3 leaves the current animation playing, and its m_bend flag
            // then decides when Update starts the respawn sequence.
            switch (_itypeDeath)
            {
                case 0://crush
                    this.m_animation.setAnimation("momie_death_crush");
                    break;

                case 1://cut
                    this.m_animation.setAnimation("momie_death_cut");
                    break;

                case 2://empales
                    this.m_animation.setAnimation("momie_death_empalee_sol");
                    break;

                case 3://flamme
                    this.m_animation.setAnimation("Momie_flambee");
                    break;
            }

            // Running death count kept in PlayerPrefs. GetInt returns 0 when the key is missing,
            // so the first death stores 1.
            PlayerPrefs.SetInt("PlayerDeath", PlayerPrefs.GetInt("PlayerDeath") + 1);

            // Dash state is cleared so the character does not resume a dash or a hang after
            // respawn. The sprite is set to the orientation that right dashes use.
            this.m_ftimerAfterDash = 0;
            this.m_ftimerDashLaunched = CHARACTER_CONTROLLER_TIME_FOR_LAUNCH_DASH;
            this.m_bdashDirectionChanged = false;
            this.m_animation.transform.rotation = Quaternion.Euler(0, 180.0f, 0);
            for (int i = 0; i < (int)DASH_DIRECTION.MAX_DASH_DIRECTION; i++)
            {
                this.m_bdashDirection[i] = false;
            }
        }
    }
    /*--------------------------------------*/

    /*--------------------------------------*/
    public override void resurect()
    {
        // Velocity is zeroed and gravity turned off. The next Update turns gravity back on when
        // m_ftimerAfterDash is 0, as it is after kill.
        this.rigidbody.velocity = new Vector3(0, 0, 0);
        this.rigidbody.useGravity = false;
        this.m_finvulnerableTime = 0.1f;

        this.transform.position = m_linkedCheckpoint.transform.position;

        base.resurect();
        this.m_animation.setAnimation("momie_stand");
        // Set after base.resurect; Update clears it again on the next frame.
        this.m_bresurect = true;

        this.m_bfadeDeath = false;
        // Reverses the death fade and releases the hold set during the death sequence.
        m_camera.launchFadeOut();
        m_camera.m_bmaintainfade = false;
    }
    /*--------------------------------------*/

    public void setCheckpoint(Checkpoint _chekpoint)
    {
        // The old checkpoint is switched back to actionnable before the new one plays its
        // activation, so one checkpoint stays lit.
        m_linkedCheckpoint.off();
        this.m_linkedCheckpoint = _chekpoint;
        this.m_linkedCheckpoint.on();
    }

    /*--------------------------------------*/
    private void updateKeyDash()
    {
        // Edge detection per direction. Indices 0 and 1 read DashVertical and indices 2 and 3 read
        // DashHorizontal, so a press on an axis marks both directions of that axis as pressed, and
        // dashChange checks the sign later. Example: DashHorizontal goes from 0 to 1, so RIGHT and
        // LEFT are both pressed this frame and both false next frame while the input is still
        // held.
        for (int i = 0; i < (int)DASH_DIRECTION.MAX_DASH_DIRECTION; i++)
        {
            m_bkeyDashPressed[i] = false;
            string currentAxe = "DashVertical";
            if (i >= (int)(DASH_DIRECTION.RIGHT))
            {
                currentAxe = "DashHorizontal";
            }
            if (Input.GetAxisRaw(currentAxe) != 0 && (!this.m_bkeyDashDown[i]))
            {
                this.m_bkeyDashDown[i] = true;
                m_bkeyDashPressed[i] = true;
            }
            else if (Input.GetAxisRaw(currentAxe) == 0)
            {
                this.m_bkeyDashDown[i] = false;
            }
        }
    }
    /*--------------------------------------*/

    /*--------------------------------------*/
    public void dashEnd(int iidDirection)
    {
        // A jump is ended by floor contact here, before and regardless of the dash check.
        if (this.m_bjump && TriggerD.isInCollide())
        {
            this.m_bjump = false;
            this.m_animation.setAnimation("momie_stand");
        }
        if (this.isDashing())
        {
            // Only a direction index that matches a currently active dash has any effect; other
            // indices leave the dash running.
            if (this.m_bdashDirection[0] && iidDirection == 0
                 || this.m_bdashDirection[1] && iidDirection == 1
                    || this.m_bdashDirection[2] && iidDirection == 2
                        || this.m_bdashDirection[3] && iidDirection == 3)
            {
                // Pose after the dash: ceiling plus a side wall gives a wall slide, the ceiling
                // alone gives the ceiling pose without setting m_bslide, and the floor gives
                // standing. A side wall that the dash was not moving away from gives a slide.
                if (TriggerU.isInCollide())
                {
                    if (TriggerR.isInCollide())
                    {
                        this.m_bslide = true;
                        this.m_animation.transform.rotation = Quaternion.Euler(0, 180.0f, 270);
                    }
                    else if (TriggerL.isInCollide())
                    {
                        this.m_bslide = true;
                        this.m_animation.transform.rotation = Quaternion.Euler(0, 0, 270);
                    }
                    else
                    {
                        this.m_animation.transform.rotation = Quaternion.Euler(0, 180.0f, 180);
                    }
                    this.m_animation.setAnimation("momie_slide");
                }
                else if (TriggerD.isInCollide())
                {
                    this.m_animation.transform.rotation = Quaternion.Euler(0, 0, 0);
                    this.m_animation.setAnimation("momie_stand");
                }
                else if (TriggerR.isInCollide() && !this.m_bdashDirection[(int)DASH_DIRECTION.LEFT])
                {
                    if (m_bdashDirection[(int)DASH_DIRECTION.UP])
                    {
                        this.m_animation.transform.rotation = Quaternion.Euler(0, 180.0f, 270);
                    }
                    else if (m_bdashDirection[(int)DASH_DIRECTION.DOWN])
                    {
                        this.m_animation.transform.rotation = Quaternion.Euler(0, 0, 90);
                    }
                    else
                    {
                        this.m_animation.transform.rotation = Quaternion.Euler(0, 180.0f, 270);
                    }
                    this.m_bslide = true;
                    this.m_animation.setAnimation("momie_slide");
                }
                else if (TriggerL.isInCollide() && !this.m_bdashDirection[(int)DASH_DIRECTION.RIGHT])
                {
                    if (m_bdashDirection[(int)DASH_DIRECTION.UP])
                    {
                        this.m_animation.transform.rotation = Quaternion.Euler(0, 0, 270);
                    }
                    else if (m_bdashDirection[(int)DASH_DIRECTION.DOWN])
                    {
                        this.m_animation.transform.rotation = Quaternion.Euler(0, 180.0f, 90);
                    }
                    else
                    {
                        this.m_animation.transform.rotation = Quaternion.Euler(0, 0, 270);
                    }
                    this.m_bslide = true;
                    this.m_animation.setAnimation("momie_slide");
                }
                // Clearing every direction ends isDashing, so Update resumes the physics
                // controller on the next frame.
                for (int i = 0; i < (int)DASH_DIRECTION.MAX_DASH_DIRECTION; i++)
                {
                    this.m_bdashDirection[i] = false;
                }

                // Cleared so the first slide frame in updateDashController captures the wall x
                // again.
                if (this.m_bslide)
                {
                    this.m_bslideBegin = false;
                }

                // Starts the hang with zero velocity, no gravity and the timer set to
                // m_fhangingTime. It also refills the launch window and the one-bend limit for the
                // next dash.
                this.rigidbody.velocity = new Vector3(0, 0, 0);
                this.rigidbody.useGravity = false;
                this.m_ftimerAfterDash = this.m_fhangingTime;
                this.m_ftimerDashLaunched = CHARACTER_CONTROLLER_TIME_FOR_LAUNCH_DASH;
                this.m_bdashDirectionChanged = false;
            }
        }
    }
    /*--------------------------------------*/

    /*--------------------------------------*/
    private void timerAfterDashEnd()
    {
        // A slide keeps gravity off and keeps its wall pose; the slide code in
        // updateDashController turns gravity back on when the slide ends.
        if (!this.m_bslide)
        {
            this.rigidbody.useGravity = true;
            this.m_animation.transform.rotation = Quaternion.Euler(0, 180.0f, 0);
        }
        this.m_ftimerAfterDash = 0;
    }
    /*--------------------------------------*/

    /*--------------------------------------*/
    private bool isDashing()
    {
        for (int i = 0; i < (int)DASH_DIRECTION.MAX_DASH_DIRECTION; i++)
        {
            if (this.m_bdashDirection[i])
            {
                return true;
            }
        }
        return false;
    }
    /*--------------------------------------*/

    /*--------------------------------------*/
    private bool dashLaunched()
    {
        // Starts a dash on an axis sign only when that side is free and the character touches
        // another side, so every dash pushes off a surface. A negative DashVertical value means up
        // here. Opposite flags block each other, and several directions can start in one call.
        // Example: on the floor, DashHorizontal above 0 with no right wall sets RIGHT and turns
        // the sprite to face right.
        bool breturn = false;
        if (Input.GetAxis("DashVertical") < 0 && !this.TriggerU.isInCollide())
        {
            if (this.TriggerD.isInCollide() || this.TriggerR.isInCollide() || this.TriggerL.isInCollide())
            {
                if (!this.m_bdashDirection[(int)DASH_DIRECTION.DOWN])
                {	//dash up
                    this.m_bdashDirection[(int)DASH_DIRECTION.UP] = true;
                    breturn = true;
                }
            }
        }
        if (Input.GetAxis("DashVertical") > 0 && !this.TriggerD.isInCollide())
        {
            if (this.TriggerU.isInCollide() || this.TriggerR.isInCollide() || this.TriggerL.isInCollide())
            {
                if (!this.m_bdashDirection[(int)DASH_DIRECTION.UP])
                {	//dash down
                    this.m_bdashDirection[(int)DASH_DIRECTION.DOWN] = true;
                    breturn = true;
                }
            }
        }
        if (Input.GetAxis("DashHorizontal") > 0 && !this.TriggerR.isInCollide())
        {
            if (this.TriggerD.isInCollide() || this.TriggerU.isInCollide() || this.TriggerL.isInCollide())
            {
                if (!this.m_bdashDirection[(int)DASH_DIRECTION.LEFT])
                {	//dash right
                    this.m_bdashDirection[(int)DASH_DIRECTION.RIGHT] = true;
                    breturn = true;
                    this.m_animation.transform.rotation = Quaternion.Euler(0, 180.0f, 0);
                }
            }
        }
        if (Input.GetAxis("DashHorizontal") < 0 && !this.TriggerL.isInCollide())
        {
            if (this.TriggerD.isInCollide() || this.TriggerR.isInCollide() || this.TriggerU.isInCollide())
            {
                if (!this.m_bdashDirection[(int)DASH_DIRECTION.RIGHT])
                {	//dash left
                    this.m_bdashDirection[(int)DASH_DIRECTION.LEFT] = true;
                    breturn = true;
                    this.m_animation.transform.rotation = Quaternion.Euler(0, 0, 0);
                }
            }
        }

        // The dash starts from rest without gravity, so it travels in a straight line. The launch
        // window is refilled and any hang is cancelled.
        if (breturn)
        {
            this.rigidbody.velocity = new Vector3(0, 0, 0);
            this.rigidbody.useGravity = false;
            this.m_ftimerDashLaunched = this.CHARACTER_CONTROLLER_TIME_FOR_LAUNCH_DASH;
            m_ftimerAfterDash = 0;
        }
        return breturn;
    }
    /*--------------------------------------*/

    /*--------------------------------------*/
    private bool dashChange()
    {
        // Bends an active dash, but only on a fresh press. A press across the dash while touching
        // the opposite surface turns it fully into the new direction. A press along the current
        // dash while touching a side wall adds the direction away from that wall. Example: dashing
        // up along a right wall, a fresh up press adds LEFT, so the next frame moves at (-20, 20)
        // with the default speed.
        bool breturn = false;
        if (Input.GetAxis("DashVertical") < 0 && this.m_bkeyDashPressed[(int)DASH_DIRECTION.UP])
        {
            if (TriggerD.isInCollide() &&
                (m_bdashDirection[(int)DASH_DIRECTION.RIGHT] ||
                 m_bdashDirection[(int)DASH_DIRECTION.LEFT]))
            {
                this.m_bdashDirection[(int)DASH_DIRECTION.UP] = true;
                this.m_bdashDirection[(int)DASH_DIRECTION.RIGHT] = false;
                this.m_bdashDirection[(int)DASH_DIRECTION.LEFT] = false;
                breturn = true;
            }
            else if (this.m_bdashDirection[(int)DASH_DIRECTION.UP])
            {
                if (TriggerR.isInCollide())
                {
                    this.m_bdashDirection[(int)DASH_DIRECTION.LEFT] = true;
                    breturn = true;
                }
                else if (TriggerL.isInCollide())
                {
                    this.m_bdashDirection[(int)DASH_DIRECTION.RIGHT] = true;
                    breturn = true;
                }
            }
        }
        if (Input.GetAxis("DashVertical") > 0 && this.m_bkeyDashPressed[(int)DASH_DIRECTION.DOWN])
        {
            if (TriggerU.isInCollide() &&
                (m_bdashDirection[(int)DASH_DIRECTION.RIGHT] ||
                 m_bdashDirection[(int)DASH_DIRECTION.LEFT]))
            {
                this.m_bdashDirection[(int)DASH_DIRECTION.DOWN] = true;
                this.m_bdashDirection[(int)DASH_DIRECTION.RIGHT] = false;
                this.m_bdashDirection[(int)DASH_DIRECTION.LEFT] = false;
                breturn = true;
            }
            else if (this.m_bdashDirection[(int)DASH_DIRECTION.DOWN])
            {
                if (TriggerR.isInCollide())
                {
                    this.m_bdashDirection[(int)DASH_DIRECTION.LEFT] = true;
                    breturn = true;
                }
                else if (TriggerL.isInCollide())
                {
                    this.m_bdashDirection[(int)DASH_DIRECTION.RIGHT] = true;
                    breturn = true;
                }
            }
        }
        if (Input.GetAxis("DashHorizontal") > 0 && this.m_bkeyDashPressed[(int)DASH_DIRECTION.RIGHT])
        {
            if (TriggerL.isInCollide() &&
                (m_bdashDirection[(int)DASH_DIRECTION.UP] ||
                 m_bdashDirection[(int)DASH_DIRECTION.DOWN]))
            {
                this.m_bdashDirection[(int)DASH_DIRECTION.RIGHT] = true;
                this.m_bdashDirection[(int)DASH_DIRECTION.UP] = false;
                this.m_bdashDirection[(int)DASH_DIRECTION.DOWN] = false;
                breturn = true;
            }
            else if (this.m_bdashDirection[(int)DASH_DIRECTION.RIGHT])
            {
                if (TriggerD.isInCollide())
                {
                    this.m_bdashDirection[(int)DASH_DIRECTION.UP] = true;
                    breturn = true;
                }
                else if (TriggerU.isInCollide())
                {
                    this.m_bdashDirection[(int)DASH_DIRECTION.DOWN] = true;
                    breturn = true;
                }
            }
        }
        if (Input.GetAxis("DashHorizontal") < 0 && this.m_bkeyDashPressed[(int)DASH_DIRECTION.LEFT])
        {
            if (TriggerR.isInCollide() &&
                (m_bdashDirection[(int)DASH_DIRECTION.UP] ||
                 m_bdashDirection[(int)DASH_DIRECTION.DOWN]))
            {
                this.m_bdashDirection[(int)DASH_DIRECTION.LEFT] = true;
                this.m_bdashDirection[(int)DASH_DIRECTION.UP] = false;
                this.m_bdashDirection[(int)DASH_DIRECTION.DOWN] = false;
                breturn = true;
            }
            else if (this.m_bdashDirection[(int)DASH_DIRECTION.LEFT])
            {
                if (TriggerD.isInCollide())
                {
                    this.m_bdashDirection[(int)DASH_DIRECTION.UP] = true;
                    breturn = true;
                }
                else if (TriggerU.isInCollide())
                {
                    this.m_bdashDirection[(int)DASH_DIRECTION.DOWN] = true;
                    breturn = true;
                }
            }
        }
        // A bend cancels any hang timer.
        if (breturn)
        {
            this.m_ftimerAfterDash = 0;
        }
        return breturn;
    }
    /*--------------------------------------*/

    /*--------------------------------------*/
    private void launchShadow()
    {
        // Gives m_fxShadowPlayer the shadow material and the sprite's current texture before
        // cloning it. The clone is placed at z 0.5 with the sprite's rotation, so it copies the
        // current frame.
        if (this.m_ftimerShadow <= 0)
        {
            Transform o = this.m_fxShadowPlayer;
            Vector3 pos = this.transform.position;
            pos.z = 0.5f;
            o.renderer.material = this.m_materialShadowPlayer;
            o.renderer.material.mainTexture = this.m_animation.renderer.material.mainTexture;
            Instantiate(o, pos, this.m_animation.transform.rotation);
            this.m_ftimerShadow = 0.1f;
        }
    }
    /*--------------------------------------*/

    private bool isCollideWithMur()
    {
        // True when any of the four sensors touches something.
        return (TriggerU.isInCollide() || TriggerD.isInCollide() || TriggerR.isInCollide() || TriggerL.isInCollide());
    }

    /*--------------------------------------*/
    private void updateDashRotation()
    {
        // In free flight the sprite points along the dash, turning in 45-degree steps for
        // diagonals. Against a surface it lies along the wall or ceiling instead. A y of 180
        // mirrors the sprite for cases that face right.
        if (this.isDashing())
        {
            if (!this.isCollideWithMur())
            {
                if (m_bdashDirection[(int)DASH_DIRECTION.UP])
                {
                    if (m_bdashDirection[(int)DASH_DIRECTION.RIGHT])
                    {
                        this.m_animation.transform.rotation = Quaternion.Euler(0, 180.0f, 315);

                    }
                    else if (m_bdashDirection[(int)DASH_DIRECTION.LEFT])
                    {
                        this.m_animation.transform.rotation = Quaternion.Euler(0, 0, 315);
                    }
                    else
                    {
                        this.m_animation.transform.rotation = Quaternion.Euler(0, 0, 270);
                    }
                }
                else if (m_bdashDirection[(int)DASH_DIRECTION.DOWN])
                {
                    if (m_bdashDirection[(int)DASH_DIRECTION.RIGHT])
                    {
                        this.m_animation.transform.rotation = Quaternion.Euler(0, 180.0f, 45);

                    }
                    else if (m_bdashDirection[(int)DASH_DIRECTION.LEFT])
                    {
                        this.m_animation.transform.rotation = Quaternion.Euler(0, 0, 45);
                    }
                    else
                    {
                        this.m_animation.transform.rotation = Quaternion.Euler(0, 0, 90);
                    }
                }
                else if (m_bdashDirection[(int)DASH_DIRECTION.RIGHT])
                {
                    this.m_animation.transform.rotation = Quaternion.Euler(0, 180.0f, 0);

                }
                else if (m_bdashDirection[(int)DASH_DIRECTION.LEFT])
                {
                    this.m_animation.transform.rotation = Quaternion.Euler(0, 0, 0);
                }
            }
            else
            {
                // In contact, any combination that is not listed keeps the previous rotation.
                if (m_bdashDirection[(int)DASH_DIRECTION.UP])
                {
                    if (TriggerL.isInCollide())
                    {
                        this.m_animation.transform.rotation = Quaternion.Euler(0, 0, 270);
                    }
                    else if (TriggerR.isInCollide())
                    {
                        this.m_animation.transform.rotation = Quaternion.Euler(0, 180.0f, 270);
                    }
                }
                else if (m_bdashDirection[(int)DASH_DIRECTION.DOWN])
                {
                    if (TriggerL.isInCollide())
                    {
                        this.m_animation.transform.rotation = Quaternion.Euler(0, 180.0f, 90);
                    }
                    else if (TriggerR.isInCollide())
                    {
                        this.m_animation.transform.rotation = Quaternion.Euler(0, 0, 90);
                    }
                }
                else if (m_bdashDirection[(int)DASH_DIRECTION.RIGHT])
                {
                    if (this.TriggerU.isInCollide())
                    {
                        this.m_animation.transform.rotation = Quaternion.Euler(0, 0, 180);
                    }
                    else if (this.TriggerD.isInCollide())
                    {
                        this.m_animation.transform.rotation = Quaternion.Euler(0, 180.0f, 0);
                    }
                }
                else if (m_bdashDirection[(int)DASH_DIRECTION.LEFT])
                {
                    if (this.TriggerU.isInCollide())
                    {
                        this.m_animation.transform.rotation = Quaternion.Euler(0, 180.0f, 180);
                    }
                    else if (this.TriggerD.isInCollide())
                    {
                        this.m_animation.transform.rotation = Quaternion.Euler(0, 0, 0);
                    }
                }
            }
        }
    }
    /*--------------------------------------*/

    /*--------------------------------------*/
    private void updateDashController()
    {
        // permet de gerer manuellement la touche choisie
        this.updateKeyDash();

        // Decremented every frame without a floor, so after a pause the next afterimage can spawn
        // at once.
        this.m_ftimerShadow -= Time.deltaTime;

        // Only one path runs per frame: a bend while dashing before any bend, otherwise a launch
        // while the launch window is still open.
        if (this.isDashing() && !this.m_bdashDirectionChanged)
        {
            if (this.dashChange())
            {
                this.m_bslide = false;
                this.m_bdashDirectionChanged = true;
                this.launchShadow();
            }
        }
        else if (this.m_ftimerDashLaunched > 0)
        {
            if (this.dashLaunched())
            {
                this.m_bslide = false;
                this.launchShadow();
            }
        }

        // The launch window shrinks only while dashing and is clamped at 0.
        if (this.isDashing())
        {
            this.m_ftimerDashLaunched -= Time.deltaTime;
            if (this.m_ftimerDashLaunched <= 0)
            {
                this.m_ftimerDashLaunched = 0;
            }
        }

        // Motion is driven here only when no hang is running. Positive Vertical input cancels the
        // hang early.
        if (this.m_ftimerAfterDash == 0 || Input.GetAxis("Vertical") > 0)
        {
            Vector3 vspeed = new Vector3(0, 0, 0);
            Vector3 currentSpeed = this.rigidbody.velocity;
            this.m_ftimerAfterDash = 0;
            // Slide: a fixed downward speed of -5 while Vertical is positive and -1 otherwise. x
            // stays pinned to the value captured on the first slide frame, and dust spawns half a
            // unit toward the touched side.
            if (this.m_bslide)
            {
                if (!this.m_bslideBegin)
                {
                    this.m_fposXSlide = this.transform.position.x;
                    this.m_bslideBegin = true;
                }
                if (Input.GetAxis("Vertical") > 0)
                {
                    currentSpeed.y = -5;

                }
                else
                {
                    currentSpeed.y = -1;
                }
                if (isCollideWithMur())
                {
                    Vector3 pos = this.transform.position;
                    if (this.TriggerU.isInCollide())
                    {
                        pos.y += 0.5f;
                    }
                    else if (this.TriggerD.isInCollide())
                    {
                        pos.y -= 0.5f;
                    }
                    else if (this.TriggerR.isInCollide())
                    {
                        pos.x += 0.5f;
                    }
                    else if (this.TriggerL.isInCollide())
                    {
                        pos.x -= 0.5f;
                    }

                    Instantiate(this.m_fxDustSlide, pos, Quaternion.Euler(0, 0, Random.Range(0f, 360f)));
                }
                Vector3 position = this.transform.position;
                position.x = this.m_fposXSlide;
                this.transform.position = position;
                this.rigidbody.velocity = currentSpeed;

                // The slide ends when contact is lost or the floor is reached; gravity and the
                // upright pose return.
                if (!isCollideWithMur() || this.TriggerD.isInCollide())
                {
                    this.rigidbody.useGravity = true;
                    this.m_animation.transform.rotation = Quaternion.Euler(0, 180.0f, 0);
                    this.m_bslide = false;
                }

            }
            else if (this.isDashing())
            {
                // Each active direction adds m_fspeedDash on its axis unless that side is blocked,
                // and a blocked direction is dropped. Example: UP and LEFT at speed 20 with no
                // contact give (-20, 20). Reaching a left wall drops LEFT and leaves (0, 20).
                if (m_bdashDirection[(int)DASH_DIRECTION.UP] && !this.TriggerU.isInCollide())
                {
                    vspeed.y += this.m_fspeedDash;
                }
                else
                {
                    m_bdashDirection[(int)DASH_DIRECTION.UP] = false;
                }
                if (m_bdashDirection[(int)DASH_DIRECTION.DOWN] && !this.TriggerD.isInCollide())
                {
                    vspeed.y -= this.m_fspeedDash;
                }
                else
                {
                    m_bdashDirection[(int)DASH_DIRECTION.DOWN] = false;
                }
                if (m_bdashDirection[(int)DASH_DIRECTION.RIGHT] && !this.TriggerR.isInCollide())
                {
                    vspeed.x += this.m_fspeedDash;
                }
                else
                {
                    m_bdashDirection[(int)DASH_DIRECTION.RIGHT] = false;
                }
                if (m_bdashDirection[(int)DASH_DIRECTION.LEFT] && !this.TriggerL.isInCollide())
                {
                    vspeed.x -= this.m_fspeedDash;
                }
                else
                {
                    m_bdashDirection[(int)DASH_DIRECTION.LEFT] = false;
                }
                // Dust spawns 0.35 units toward the first touched side, checked in the order up,
                // down, right, left.
                if (this.isCollideWithMur())
                {
                    Vector3 pos = this.transform.position;
                    if (this.TriggerU.isInCollide())
                    {
                        pos.y += 0.35f;
                    }
                    else if (this.TriggerD.isInCollide())
                    {
                        pos.y -= 0.35f;
                    }
                    else if (this.TriggerR.isInCollide())
                    {
                        pos.x += 0.35f;
                    }
                    else if (this.TriggerL.isInCollide())
                    {
                        pos.x -= 0.35f;
                    }

                    Instantiate(this.m_fxDustDash, pos, Quaternion.Euler(0, 0, Random.Range(0f, 360f)));
                }

                // When every direction is blocked the velocity is left as it was. isDashing is
                // then false, so normal control resumes next frame.
                if (vspeed != new Vector3(0, 0, 0))
                {
                    this.rigidbody.velocity = vspeed;
                }
            }
        }

        // reprise du controle du character controller apres la gravité
        if (this.m_ftimerAfterDash != 0)
        {
            // Hang countdown. When it falls below zero, timerAfterDashEnd restores gravity unless
            // the character is sliding, and sets the timer to exactly 0.
            this.m_ftimerAfterDash -= Time.deltaTime;
            if (this.m_ftimerAfterDash < 0)
            {
                this.timerAfterDashEnd();
            }
        }
    }
    /*--------------------------------------*/

    /*--------------------------------------*/
    private void updatePhysicController()
    {
        /*condition a prendre en compte pour les vitesses
			*/
        Vector3 currentSpeed = this.rigidbody.velocity;
        // Variable jump height while the jump input (negative Vertical) stays held: the force is
        // 2000 × remaining time × deltaTime. Example: at 0.5 s remaining and 60 fps the first
        // frame adds about 16.7, and the boost fades to nothing after 0.5 s of holding.
        if (this.m_bjump &&
            Input.GetAxis("Vertical") < 0 &&
            this.m_ftimerHeightJump > 0)
        {
            this.rigidbody.AddForce(0, 2000 * this.m_ftimerHeightJump * Time.deltaTime, 0);
            this.m_ftimerHeightJump -= Time.deltaTime;
        }
        // m_bjump is cleared only in dashEnd when it is called with floor contact.
        if (!this.m_bjump)
        {
            // A jump is allowed from the floor with no ceiling, or from a slide. It adds m_fjump
            // to the vertical speed, turns the sprite by the horizontal speed and cancels any
            // hang.
            if ((this.TriggerD.isInCollide() && !this.TriggerU.isInCollide()) || m_bslide)
            {
                //jump
                if (Input.GetAxis("Vertical") < 0)
                {
                    currentSpeed.y += this.m_fjump;
                    this.m_bjump = true;
                    this.m_ftimerHeightJump = 0.5f;
                    if (currentSpeed.x < 0)
                    {
                        this.m_animation.transform.rotation = Quaternion.Euler(0, 0, 0);
                    }
                    else
                    {
                        this.m_animation.transform.rotation = Quaternion.Euler(0, 180.0f, 0);
                    }
                    if (this.m_ftimerAfterDash != 0)
                    {
                        this.rigidbody.useGravity = true;
                        this.m_ftimerAfterDash = 0;
                    }
                    this.m_bslide = false;
                }
            }
        }
        // Any horizontal input ends a slide. In the air the acceleration is half of m_fspeed.
        // Acceleration applies only below m_fmaxSpeed in that direction and with no wall on that
        // side.
        if (Input.GetAxis("Horizontal") != 0)
        {
            float currentSpeedX = this.m_fspeed;
            this.m_bslide = false;
            //changement de vitesse brutal si on change de direction pendant un saut
            if (this.m_bjump)
            {
                // A fresh Q or D press during a jump zeroes horizontal speed before the
                // acceleration is applied.
                if (Input.GetKeyDown(KeyCode.Q) || Input.GetKeyDown(KeyCode.D))
                {
                    currentSpeed.x = 0;
                }
            }
            if (!this.TriggerD.isInCollide())
            {
                currentSpeedX *= 0.5f;
            }
            if (Input.GetAxis("Horizontal") < 0 && (!this.TriggerL.isInCollide()) && currentSpeed.x > -this.m_fmaxSpeed)
            {
                currentSpeed.x = currentSpeed.x - Time.deltaTime * currentSpeedX;
                // Moving sideways cancels the hang and brings gravity back at once.
                if (this.m_ftimerAfterDash != 0)
                {
                    this.rigidbody.useGravity = true;
                    this.m_ftimerAfterDash = 0;
                }
                this.m_animation.transform.rotation = Quaternion.Euler(0, 0, 0);

            }
            if (Input.GetAxis("Horizontal") > 0 && (!this.TriggerR.isInCollide()) && currentSpeed.x < this.m_fmaxSpeed)
            {
                currentSpeed.x = currentSpeed.x + Time.deltaTime * currentSpeedX;
                if (this.m_ftimerAfterDash != 0)
                {
                    this.rigidbody.useGravity = true;
                    this.m_ftimerAfterDash = 0;
                }
                this.m_animation.transform.rotation = Quaternion.Euler(0, 180.0f, 0);
            }
        }
        else
        {
            // With no horizontal input the character stops at once outside a jump, but keeps its
            // momentum while jumping.
            if (!this.m_bjump)
            {
                currentSpeed.x = 0;
            }
        }

        this.rigidbody.velocity = currentSpeed;
    }
    /*--------------------------------------*/

    /*--------------------------------------*/
    void updateAnimation()
    {
        Vector3 vroundSpeed;
        Vector3 currentSpeed = this.rigidbody.velocity;


        // Speeds are cut toward zero, so any speed under 1 in size counts as still. Example: an x
        // speed of 0.8 becomes 0 and picks the stand animation.
        vroundSpeed = new Vector3((int)currentSpeed.x, (int)this.rigidbody.velocity.y, (int)this.rigidbody.velocity.z);
        // Animations change only outside the hang and while alive. The name checks keep an
        // animation that is already playing from restarting.
        if (this.m_ftimerAfterDash == 0 && !this.m_bkill)
        {
            if (this.isDashing())
            {
                // A dash in open air and a dash along a surface use different animations.
                if (!isCollideWithMur())
                {
                    if (this.m_animation.getCurrentAnimationName() != "momie_supermomie")
                    {
                        this.m_animation.setAnimation("momie_supermomie");
                    }
                }
                else
                {
                    if (this.m_animation.getCurrentAnimationName() != "momie_dash")
                    {
                        this.m_animation.setAnimation("momie_dash");
                    }
                }

            }
            else
            {
                // During a slide the animation set by dashEnd is kept.
                if (!this.m_bslide)
                {
                    if (!this.m_bjump)
                    {

                        //branche saut 
                        if (!isCollideWithMur())
                        {
                            this.m_animation.setAnimation("momie_saut_V2");

                        }
                        // branches de base momie
                        else
                        {
                            if (vroundSpeed == new Vector3(0, 0, 0))
                            {
                                if (this.m_animation.getCurrentAnimationName() != "momie_stand")
                                {
                                    this.m_animation.setAnimation("momie_stand");
                                }
                            }
                            else
                            {
                                if (this.m_animation.getCurrentAnimationName() != "momie_run")
                                {
                                    this.m_animation.setAnimation("momie_run");
                                }
                            }
                        }
                    }
                    else
                    {
                        if (this.m_animation.getCurrentAnimationName() != "momie_saut_V2")
                        {
                            this.m_animation.setAnimation("momie_saut_V2");
                        }
                    }
                }
            }
        }
    }
    /*--------------------------------------*/
}
