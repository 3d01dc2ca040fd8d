/*
 * Drives a 2D player character from on-screen touch controls. Each physics step reads the D-pad
 * axis to set horizontal velocity and facing, while the jump, attack, shoot and dodge buttons call
 * the public press handlers. FixedUpdate samples vertical speed, moves the body unless a dodge or
 * attack is active, adds the velocity of any moving platform, and then refreshes the grounded
 * flag. Dodges, climb-jumps and knockbacks all set isDodge and share one reset coroutine that
 * clears it after a quarter second. Liquid triggers switch myVelocity between maxSpeed and
 * speedInLiquid, and after isDead(true) the next physics step hides the sprites, spawns a tomb and
 * destroys the player.
 */
using System;
using System.Collections;
using CalveLin;
using UnityEngine;
using UnityEngine.UI;

public class ControllerPlayer2D : MonoBehaviour
{
    private Transform CANVASUI;
    [HideInInspector]
    public ComboSystem mComboSystem;

    [HideInInspector]
    public float VSpeed;

    public TouchControlsKit.TCKDPad PAD;
    public TouchControlsKit.TCKButton JUMP;
    public TouchControlsKit.TCKButton ATTACK;
    public TouchControlsKit.TCKButton SHOOT;
    public TouchControlsKit.TCKButton DODGE;

    [SerializeField]
    public GameObject dodgeEffect;

    public GameObject[] Stars;
    public GameObject starBullet;
    public GameObject DiePlayerTomb;
    /// <summary>
    /// Also indexes Stars: after each decrement, Stars[AMMO_STARS] is the icon hidden, so icons
    /// switch off from the last one back.
    /// </summary>
    public int AMMO_STARS;

    public AudioClip freePrison;
    public AudioClip voiceHP;

    public AudioClip[] voicesClipsKills;
    public AudioClip[] slashClips;
    public AudioClip[] MediumSlashClips;
    public AudioClip[] HeavySlashClips;
    public AudioClip[] jumpClips;
    public AudioClip[] shootClips;
    public AudioClip[] noAmmoClips;

    public AudioSource mAudio;
    public Transform launchPoint;
    public Transform _GroundCheck;
    public Transform TCKCANVAS;

    public float speedInLiquid = 8.0f;

    public float maxSpeed;

    public float moveForce;

    protected float horizontal = 0;

    /// <summary>
    /// Multiplier on horizontal speed, 1 when grounded and 0.75 in the air; with myVelocity 10 the
    /// airborne speed is 7.5.
    /// </summary>
    protected float jumpLower = jumpLowerValue1;
    public float jumpForce = 700.0f;

    /// <summary>
    /// Holds the rigidbody's starting gravity scale so isClimb can restore it after climbing at
    /// gravityScaleCLIMB.
    /// </summary>
    protected float gravityScale = 0;
    protected float gravityScaleCLIMB = 0.08f;

    /// <summary>
    /// Current horizontal speed cap, starting at maxSpeed and switched to speedInLiquid while
    /// inside liquid triggers.
    /// </summary>
    [HideInInspector]
    public float myVelocity;
    public bool grounded;
    public bool canDoubleJump;

    [HideInInspector]
    public bool climb;

    [HideInInspector]
    public bool isAttack;

    [HideInInspector]
    public bool isDodge;

    protected bool DEAD;
    /// <summary>
    /// Makes sure onDEAD runs only once after DEAD is set, even though FixedUpdate keeps being
    /// called until the object is destroyed.
    /// </summary>
    protected bool flagDeath;
    protected bool facingRight = true;

    /// <summary>
    /// Handle to the pending resetDodge coroutine, so a new dodge can cancel it and restart the
    /// 0.25 s timer.
    /// </summary>
    protected IEnumerator oldResetDodge;

    /// <summary>
    /// Set to 1 by the first jump; within this class only OnTriggerStay2D on a liquid collider sets
    /// it back to 0.
    /// </summary>
    [HideInInspector]
    public int JumpCount = 0;

    [HideInInspector]
    public Animator anim;

    [HideInInspector]
    public Rigidbody2D rigidBody;

    [HideInInspector]
    public MovingPlatform activePlatform;

    public PlayerManager mPlayerManager;

    public LayerMask GROUND;

    protected const string Player = "Player";
    protected const string Platform = "Platform";
    protected const string Ground = "Ground";
    protected const string Speed = "Speed";
    protected const string Horizontal = "Horizontal";
    protected const string Fire = "Fire";
    protected const string NothingToDo = "NothingToDo";
    protected const string Dodge = "Dodge";
    protected const string Climb = "Climb";
    protected const string LiquidObstacles = "LiquidObstacles";

    protected const float jumpLowerValue1 = 1f;
    protected const float jumpLowerValue2 = 0.75f;

    protected SpriteRenderer[] cols;
    protected Vector3 theScale;

    public void changeWEAPON(int weaponType)
    {
        mComboSystem.changeWEAPON(weaponType);
    }

    // Use this for initialization
    private void Start()
    {
        Time.timeScale = 1;

        ExecutorSingleton.Instance.setTarget(gameObject);

        if (ExecutorSingleton.Instance.SCORE == null)
        {
            ExecutorSingleton.Instance.loadScoreObject();
        }

        anim = GetComponent<Animator>();

        TCKCANVAS.gameObject.SetActive(true);

        if (rigidBody == null)
        {
            rigidBody = GetComponent<Rigidbody2D>();
        }

        // Cached so that leaving a climb restores the original gravity and not the reduced
        // climbing value.
        gravityScale = rigidBody.gravityScale;

        mAudio = GetComponent<AudioSource>();

        if (!SettingsController.Instance.isSoundsEnabled())
        {
            mAudio.mute = true;
        }
        else {

            mAudio.mute = false;
        }

        // One star of ammo per icon in Stars, so the counter and the icon array stay aligned.
        AMMO_STARS = Stars.Length;

        myVelocity = maxSpeed;

        if (mPlayerManager == null)
        {
            mPlayerManager = GetComponent<PlayerManager>();
        }

    }

    /// <summary>
    /// Tests a circle of radius 0.15 at _GroundCheck against the GROUND layers. The result also
    /// drives the animator's Ground bool. Because this runs at the end of FixedUpdate, any logic
    /// earlier in a step sees the previous step's grounded value.
    /// </summary>
    private void GroundCheck()
    {
        //Check for the Ground
        if (Physics2D.OverlapCircle(_GroundCheck.position, .15f, GROUND))
        {
            grounded = true;
        }
        else
        {
            grounded = false;
        }

        anim.SetBool(Ground, grounded);
    }

    private void FixedUpdate()
    {
        if (!DEAD)
        {
            VSpeed = rigidBody.velocity.y;

            anim.SetFloat("vSpeed", VSpeed);

            // While dodging or attacking the pad is not read, so horizontal keeps its last value
            // and the flip check below still uses it.
            if (!isDodge && !isAttack)
            {
                axisPAD();
            }

            if ((horizontal > 0 && !facingRight))
            {
                Flip();
            }
            else if ((horizontal < 0 && facingRight))
            {
                Flip();
            }


            //Jump diminish
            if (grounded)
            {
                jumpLower = jumpLowerValue1;
            }
            else {
                jumpLower = jumpLowerValue2;
            }


            // Horizontal velocity is set directly, so a dodge or attack keeps the velocity it set
            // until isDodge or isAttack clears.
            if (!isAttack && !isDodge)
            {
                //MOVE SPEED
                rigidBody.velocity = new Vector2(horizontal * myVelocity * jumpLower, rigidBody.velocity.y);

                // Adds the platform's horizontal velocity so the player is carried along while
                // standing on it.
                if (activePlatform != null)
                {
                    rigidBody.velocity += new Vector2(activePlatform.rigidbodyPL.velocity.x, 0);
                }
            }

           

        }
        else
        {
            // Death is handled inside the physics step; flagDeath keeps it from repeating before
            // Destroy takes effect.
            if (!flagDeath)
            {
                onDEAD();
            }
        }

        //Ground detection
        GroundCheck();

    }

    /// <summary>
    /// Reads the D-pad X axis into horizontal and feeds its magnitude to the animator's Speed
    /// parameter. It pushes with moveForce while the velocity along the input direction is under
    /// myVelocity.
    /// </summary>
    private void axisPAD()
    {
        // On a moving platform the body can have vertical speed while standing, so the Ground
        // animator bool is forced true in that case.
        if (VSpeed != 0 && activePlatform != null)
        {
            anim.SetBool(Ground, true);
        }

        horizontal = PAD.axisX.value;

        anim.SetFloat(Speed, Mathf.Abs(horizontal));

        if (horizontal * rigidBody.velocity.x < myVelocity)
        {
            rigidBody.AddForce(Vector2.right * horizontal * moveForce);
        }

        if (Mathf.Abs(rigidBody.velocity.x) > myVelocity)
        {
            rigidBody.AddForce(Vector2.right * horizontal * myVelocity);
        }
    }

    /// <summary>
    /// Mirrors the sprite by negating localScale.x; shootBullet passes that sign to each bullet as
    /// its direction.
    /// </summary>
    private void Flip()
    {
        facingRight = !facingRight;

        theScale = transform.localScale;

        theScale.x *= -1;

        transform.localScale = theScale;
    }

    protected void shootBullet()
    {
        if (AMMO_STARS > 0)
        {
            anim.SetTrigger(Fire);

            GameObject mStarBullet = Instantiate(starBullet, launchPoint.position, launchPoint.rotation);

            mStarBullet.GetComponent<StarBullet>().setLocalX(transform.localScale.x);

            AMMO_STARS--;
            // Example: with 3 stars, the count drops to 2 and Stars[2] is hidden.
            Stars[AMMO_STARS].SetActive(false);

            mAudio.PlayOneShot(shootClips[0]);

            GameManagerData.getInstance().onIncrementalStarShoot();
        }
        else
        {
            noAmmo();
        }
    }

    /// <summary>
    /// Gives feedback only when grounded and horizontal velocity is exactly 0; an empty press at
    /// any other time does nothing.
    /// </summary>
    private void noAmmo()
    {
        if (grounded)
        {
            if (rigidBody.velocity.x == 0)
            {
                anim.SetTrigger(NothingToDo);

                mAudio.PlayOneShot(noAmmoClips[0]);
            }
        }
    }

    /// <summary>
    /// The first press, with JumpCount at 0, jumps and arms canDoubleJump. A later press jumps once
    /// more and disarms it. Further presses do nothing until JumpCount returns to 0.
    /// </summary>
    public void onJumpPRESS()
    {
        if (JumpCount == 0)
        {
            JumpCount++;

            isAttack = false;
            canDoubleJump = true;
            Jump();
        }
        else
        {
            if (canDoubleJump)
            {
                isAttack = false;
                Jump();
                canDoubleJump = false;
            }

        }
    }

    public void onDodgePRESS()
    {
        if (!isDodge)
        {
            onDodge();
        }
    }

    public void onShootPRESS()
    {
        shootBullet();
    }

    public void onAttackPRESS()
    {
       
       mComboSystem.onAttackPRESS();
       
    }

    protected IEnumerator resetDodge()
    {
        yield return new WaitForSeconds(0.25f);

        isDodge = false;

    }

    /// <summary>
    /// Vertical velocity is zeroed before applying jumpForce, so the jump is the same height
    /// whether the body was rising or falling. While climbing, ClimbJump is used instead.
    /// </summary>
    private void Jump()
    {
        if (climb)
        {
            ClimbJump();
        }
        else
        {
            rigidBody.velocity = new Vector2(rigidBody.velocity.x, 0);

            rigidBody.AddForce(new Vector2(0f, jumpForce));
        }

        mAudio.PlayOneShot(jumpClips[0]);
    }

    /// <summary>
    /// Any pending reset is stopped before a new one starts, so a second dodge within 0.25 s gets
    /// the full lock time instead of being cut short.
    /// </summary>
    protected void coroutineResetDodge()
    {
        if (oldResetDodge != null)
        {
            StopCoroutine(oldResetDodge);

            oldResetDodge = resetDodge();

            StartCoroutine(oldResetDodge);
        }
        else
        {
            oldResetDodge = resetDodge();

            StartCoroutine(oldResetDodge);
        }
    }

    /// <summary>
    /// Kicks away from the side the player faces: facing right sets leftward velocity of moveForce,
    /// otherwise rightward. Upward jumpForce is then added. isDodge blocks pad steering for 0.25 s
    /// so the kick is not cancelled.
    /// </summary>
    private void ClimbJump()
    {
        if (facingRight)
        {
            isDodge = true;

            rigidBody.velocity = Vector2.left * moveForce;

            rigidBody.AddForce(new Vector2(rigidBody.velocity.x, jumpForce));

            coroutineResetDodge();

        }
        else
        {
            isDodge = true;

            rigidBody.velocity = Vector2.right * moveForce;

            rigidBody.AddForce(new Vector2(rigidBody.velocity.x, jumpForce));

            coroutineResetDodge();

        }
    }

    /// <summary>
    /// Dashes opposite to the facing direction at twice maxSpeed; with maxSpeed 10 that is 20 units
    /// per second for 0.25 s. The effect is spawned 2 units below the player.
    /// </summary>
    private void onDodge()
    {
        Vector3 dodgePosition = new Vector3(transform.position.x, transform.position.y - 2f);

        Instantiate(dodgeEffect, dodgePosition, transform.rotation);

        if (facingRight)
        {
            isDodge = true;

            anim.SetTrigger(Dodge);
            rigidBody.velocity = Vector2.left * maxSpeed * 2;

            coroutineResetDodge();
        }
        else
        {
            isDodge = true;
            anim.SetTrigger(Dodge);
            rigidBody.velocity = Vector2.right * maxSpeed * 2;

            coroutineResetDodge();
        }
    }

    /// <summary>
    /// Climbing takes effect only when not grounded. Vertical velocity is zeroed and gravity drops
    /// to 0.08, so the player slides slowly. Otherwise the climb animation is cleared and the
    /// cached gravity restored. Exceptions are swallowed.
    /// </summary>
    public void isClimb(bool climb)
    {
        try
        {
            this.climb = climb;

            if (climb && !grounded)
            {
                anim.SetBool(Climb, true);

                rigidBody.velocity = new Vector2(rigidBody.velocity.x, 0);

                rigidBody.gravityScale = gravityScaleCLIMB;
            }
            else
            {
                anim.SetBool(Climb, false);

                rigidBody.gravityScale = gravityScale;
            }
        }
        catch (Exception)
        {

        }
    }

    /// <summary>
    /// Knockback: a direction of exactly 1 pushes right at 12 units per second and any other value
    /// pushes left. It reuses the isDodge lock so input does not override it for 0.25 s.
    /// </summary>
    public void onPowerForceHurt(float actualDirection)
    {
        try
        {
            if (actualDirection == 1)
            {
                isDodge = true;

                rigidBody.velocity = Vector2.right * 12;

                coroutineResetDodge();
            }
            else
            {
                isDodge = true;

                rigidBody.velocity = Vector2.left * 12;

                coroutineResetDodge();
            }
        }
        catch (Exception)
        {

        }
    }

    public void isDead(bool DEAD)
    {
        this.DEAD = DEAD;
    }

    /// <summary>
    /// Disables the touch canvas and every child SpriteRenderer, spawns the tomb with
    /// PlayerManager's tomb sprite, then destroys the player object.
    /// </summary>
    private void onDEAD()
    {
        flagDeath = true;

        TCKCANVAS.gameObject.SetActive(false);

        cols = GetComponentsInChildren<SpriteRenderer>();

        foreach (SpriteRenderer m in cols)
        {
            m.enabled = false;
        }


        GameObject playerTomb = Instantiate(DiePlayerTomb, transform.position, transform.rotation);

        playerTomb.GetComponentInChildren<SpriteRenderer>().sprite = mPlayerManager.TOMB_SPRITE;

        Destroy(gameObject);
    }

    private void OnTriggerExit2D(Collider2D col)
    {
        try
        {

            if (col.tag == LiquidObstacles)
            {
                myVelocity = maxSpeed;
            }

        }
        catch (Exception)
        {

        }
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        try
        {

            if (col.tag == LiquidObstacles)
            {
                myVelocity = speedInLiquid;
            }

        }
        catch (Exception)
        {

        }
    }

    /// <summary>
    /// Staying in liquid also resets JumpCount, so the jump sequence can start again while
    /// submerged.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col)
    {
        try
        {
            if (col.tag == LiquidObstacles)
            {
                myVelocity = speedInLiquid;

                JumpCount = 0;
            }
        }
        catch (Exception)
        {

        }
    }

    /// <summary>
    /// Refills ammo to three and shows Stars[0] to Stars[2], whereas Start sets the ammo count from
    /// Stars.Length.
    /// </summary>
    public void updateStar()
    {
        AMMO_STARS = 3;
        for (int m = 0; m < 3; m++)
        {
            Stars[m].SetActive(true);
        }
    }

    public void randomVoiceKillEnemy()
    {
        // The integer Range excludes its maximum, giving 0 to 7, so voicesClipsKills needs at
        // least eight clips.
        int randomK = UnityEngine.Random.Range(0, 8);

        mAudio.PlayOneShot(voicesClipsKills[randomK]);
    }

    public void freePrisonVoice()
    {
        mAudio.PlayOneShot(freePrison);
    }

    public void onVoiceHP()
    {
        mAudio.PlayOneShot(voiceHP);
    }
}
