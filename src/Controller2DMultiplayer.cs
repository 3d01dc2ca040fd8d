/*
 * Drives one networked 2D player. The owning client reads touch input and moves the Rigidbody2D,
 * while every copy updates its animator, facing and ground state from the body. Actions every
 * client must see go through Photon RPCs sent to all targets: shooting, dodging, the jump sound,
 * camera shake and death. Their handlers run on each copy, but only the owner spawns networked
 * objects. The isDodge and isAttack flags suspend input and the velocity write, and flagDeath
 * stops input and physics until the respawn coroutine clears it. The shared OnJoinedInstantiate
 * flags END_GAME and STOP_GAME end the match, and the Photon callbacks hide the UI when a player
 * leaves or the connection drops.
 */
using Photon;
using System;
using System.Collections;
using System.Collections.Generic;
using CalveLin;
using UnityEngine;
using TouchControlsKit;

public class Controller2DMultiplayer : PunBehaviour
{
    public ComboSystemMultiplayer mComboSystem;

    [HideInInspector]
    public float VSpeed;
    [SerializeField]
    public GameObject dodgeEffect;
    public UnityEngine.UI.Image[] Stars;
    public GameObject starBullet;

    public GameObject DiePlayerTomb;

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
    public float maxSpeed;
    public float moveForce;
    /// <summary>
    /// Remaining star shots. The owner resets it to the number of star icons in Start, remote
    /// copies keep this serialized value, and each copy decrements its own count in the shoot RPC.
    /// </summary>
    public int AMMO_STARS = 3;
    public float speedInLiquid = 8;
    
    protected float horizontal;
    /// <summary>
    /// Multiplier on horizontal speed, set each physics step in working(): jumpLowerValue1 (1) on
    /// the ground and jumpLowerValue2 (0.75) in the air.
    /// </summary>
    protected float jumpLower = jumpLowerValue1;
    public float jumpForce = 700;
    /// <summary>
    /// Gravity scale read from the Rigidbody2D in Start. It is restored after climbing and after
    /// respawning, because both set a different scale.
    /// </summary>
    protected float gravityScale;

    [HideInInspector]
    public float myVelocity;

    [HideInInspector]
    public int JumpCount;
    protected const float jumpLowerValue1 = 1f;
    protected const float jumpLowerValue2 = 0.75f;

    public bool grounded;
    public bool canDoubleJump;
    /// <summary>
    /// Gravity scale used while climbing in the air, so the player slides down slowly instead of
    /// falling.
    /// </summary>
    protected float gravityScaleCLIMB = 0.08f;

    [HideInInspector]
    public bool climb;
    [HideInInspector]
    public bool isAttack;
    [HideInInspector]
    public bool isDodge;
    [HideInInspector]
    public bool flagDeath;

    /// <summary>
    /// Starts true, so the unflipped sprite is treated as facing right; Flip toggles it together
    /// with the sign of localScale.x.
    /// </summary>
    protected bool facingRight = true;
    /// <summary>
    /// Holds the pending resetDodge coroutine so a new dodge, climb jump or hurt can stop it before
    /// starting another.
    /// </summary>
    protected System.Collections.IEnumerator oldResetDodge;

    [HideInInspector]
    public Animator anim;
    public Rigidbody2D rigidBody;
    [HideInInspector]
    public MovingPlatform activePlatform;
    protected SpriteRenderer[] cols;
    protected Vector3 theScale;

    [HideInInspector]
    public PhotonView m_PhotonView;
    private Vector3 correctPlayerPos;
    private Quaternion correctPlayerRot;
    public PlayerHealthMultiplayer mPlayerHealthMultiplayer;

    public GameObject[] spawnersPosition;

    [HideInInspector]
    public Camera cameraGui;

    private CameraShake camShake;

    public GameObject PanelRespawn;
    private UnityEngine.UI.Text countDown;

    private bool EXIT_GAME = false;
    private bool STOP_GAME = false;
    public PlayerManager mPlayerManager;
    
    public LayerMask GROUND;

    public GameObject Player;

    public void changeWEAPON(int weaponType)
    {
        mComboSystem.changeWEAPON(weaponType);
    }

    //PHOTON FUNCTIONS
    void Awake()
    {
        m_PhotonView = GetComponent<PhotonView>();
        // Respawn points are gathered here, before Start; FixedUpdate searches again while the
        // array is empty.
        spawnersPosition = GameObject.FindGameObjectsWithTag("Respawn");
    }    
    //PHOTON FUNCTIONS

    void GroundCheck()
    {
        // Tests a circle of radius 0.15 at the _GroundCheck point against the GROUND layers. It
        // runs on every copy, so remote players animate landing too.
        grounded = (Physics2D.OverlapCircle(_GroundCheck.position, 0.15f, GROUND)) ? true : false;
        anim.SetBool("Ground", grounded);
    }
    
    // Use this for initialization
    void Start()
    {
        Time.timeScale = 1f;

        anim = GetComponent<Animator>();
        if (rigidBody == null)
        {
            rigidBody = GetComponent<Rigidbody2D>();
        }
        // Captured once here, before climbing or death change it, as the value to return to.
        gravityScale = rigidBody.gravityScale;

        mAudio = GetComponent<AudioSource>();
        if (!SettingsController.Instance.isSoundsEnabled())
        {
            mAudio.mute = true;
        }
        else
        {
            mAudio.mute = false;
        }

        // myVelocity is the current speed cap; the liquid triggers swap it between maxSpeed and
        // speedInLiquid.
        myVelocity = maxSpeed;

        // Only the owner's copy looks up the follow camera, the touch GUI camera, the star icons
        // and the respawn panel, and later code uses them only under isMine.
        if (m_PhotonView.isMine)
        {
            Camera.main.GetComponent<SmoothCamera2D>().setPlayer(transform);

            camShake = Camera.main.GetComponent<CameraShake>();
            GameObject _canvas = GameObject.Find("_TCKCanvas");
            cameraGui = _canvas.GetComponentInChildren<Camera>();
            cameraGui.enabled = true;

            GameObject starController = GameObject.Find("starController");
            Stars = starController.GetComponentsInChildren<UnityEngine.UI.Image>();
            // Ammo follows the icon count, so after a decrement Stars[AMMO_STARS] is the icon of
            // the shot just fired.
            AMMO_STARS = Stars.Length;

            PanelRespawn = GameObject.Find("PanelRespawn");
            countDown = PanelRespawn.GetComponentInChildren<UnityEngine.UI.Text>();
        }
        mPlayerHealthMultiplayer = GetComponent<PlayerHealthMultiplayer>();

        if (spawnersPosition == null)
        {
            spawnersPosition = GameObject.FindGameObjectsWithTag("Respawn");
        }
    }

    void FixedUpdate()
    {        
        //PHOTON FUNCTIONS
        if (OnJoinedInstantiate.Instance.END_GAME)
        {
            // END_GAME is checked before the death flag so a finished match halts every copy; the
            // STOP_GAME latch makes stopEverything run only once.
            if (!STOP_GAME)
            {
                STOP_GAME = true;
                stopEverything();
            }
            return;
        }

        if (!PhotonNetwork.connected)
        {
            Debug.Log("not connected...do something here...");
        }

        // Dead players skip all physics work until reactiveObject clears flagDeath.
        if (flagDeath)
        {
            return;
        }

        try
        {
            VSpeed = rigidBody.velocity.y;
            anim.SetFloat("vSpeed", VSpeed);
        }
        catch (System.Exception ex)
        {
            print(ex.Message);
        }

        VSpeed = rigidBody.velocity.y;
        anim.SetFloat("vSpeed", VSpeed);

        if (spawnersPosition.Length == 0)
        {
            spawnersPosition = GameObject.FindGameObjectsWithTag("Respawn");
        }

        // Remote copies stop here, after the shared animation update; only the owner runs input
        // and movement.
        if (!m_PhotonView.isMine)
        {
            //OTHER PLAYER
             return;
        }
        //PHOTON FUNCTIONS

        working();
    }

    /// <summary>
    /// Reads input unless dodging or attacking, picks the ground or air multiplier, then sets
    /// horizontal velocity. Example: horizontal 1 with myVelocity 10 gives 10 on the ground and 7.5
    /// in the air; in liquid with speedInLiquid 8 it gives 8 or 6.
    /// </summary>
    private void working()
    {
        if (!isDodge && !isAttack)
        {
            axisPAD();
        }

        if (grounded)
        {
            jumpLower = jumpLowerValue1;
        }
        else
        {
            jumpLower = jumpLowerValue2;
        }

        if (!isAttack && !isDodge)
        {
            // This direct velocity write overrides the forces added in axisPAD while the player is
            // neither attacking nor dodging.
            rigidBody.velocity = new Vector2(horizontal * myVelocity * jumpLower, rigidBody.velocity.y);

            // Riding a MovingPlatform adds its horizontal velocity, so the player keeps pace with
            // the platform without pressing a direction.
            if (activePlatform != null)
            {
                rigidBody.velocity += new Vector2(activePlatform.rigidbodyPL.velocity.x, 0);
            }
        }
    }

    /// <summary>
    /// Reads the touch DPad's horizontal axis into horizontal, which working() then uses, and feeds
    /// its size to the Speed animator value.
    /// </summary>
    void axisPAD()
    {
        VSpeed = rigidBody.velocity.y;

        // While a platform is set and the body moves vertically, Ground is forced true for the
        // animator.
        if (VSpeed != 0 && activePlatform != null)
        {
            anim.SetBool("Ground", true);
        }

        horizontal = TCKInput.GetAxis("DPad", "Horizontal"); 

        anim.SetFloat("Speed", Mathf.Abs(horizontal));
                
        // The product is the speed in the pressed direction. It is below myVelocity when moving
        // slower that way or moving the other way (negative), and force is then pushed toward the
        // input.
        if (horizontal * rigidBody.velocity.x < myVelocity)
        {
            rigidBody.AddForce(Vector2.right * horizontal * moveForce);
        }

        if (Mathf.Abs(rigidBody.velocity.x) > myVelocity)
        {
            rigidBody.AddForce(Vector2.right * horizontal * myVelocity);
        }
    }

    void Flip()
    {
        // Mirrors the whole transform by negating localScale.x; onShootBullet passes that sign to
        // the bullet through setLocalX.
        facingRight = !facingRight;
        theScale = transform.localScale;
        theScale.x *= -1;
        transform.localScale = theScale;
    }

    /// <summary>
    /// Runs on every client through the shoot RPC, so each copy decrements its own count and plays
    /// the shot. Only the owner spawns the bullet, because PhotonNetwork.Instantiate already
    /// creates it on all clients. Example: with 3 stars the count drops to 2 and Stars[2] is
    /// hidden.
    /// </summary>
    [PunRPC]
    protected void onShootBullet()
    {
        if (AMMO_STARS > 0)
        {
            anim.SetTrigger("Fire");
            AMMO_STARS--;

            if (m_PhotonView.isMine)//only the player that shoot star
            {
                GameObject _starBullet = PhotonNetwork.Instantiate("StarBullet", launchPoint.position, launchPoint.rotation, 0);
                _starBullet.GetComponent<StarBullet>().setLocalX(transform.localScale.x);
                _starBullet.GetComponent<StarBullet>().setPlayer(this);

                Stars[AMMO_STARS].gameObject.SetActive(false);
            }

            mAudio.PlayOneShot(shootClips[0]);
        }
        else
        {
            noAmmo();
        }
    }

    /// <summary>
    /// The empty-ammo animation and sound play only when the player stands still on the ground;
    /// otherwise an empty shot does nothing.
    /// </summary>
    void noAmmo()
    {
        if (grounded)
        {
            if (rigidBody.velocity.x == 0)
            {
                anim.SetTrigger("NothingToDo");

                mAudio.PlayOneShot(noAmmoClips[0]);
            }
        }
    }

    /// <summary>
    /// Uses the body's actual velocity, so the run animation also works on remote copies.
    /// </summary>
    void UpdateIsRunning()
    {
        anim.SetFloat("Speed", Mathf.Abs(rigidBody.velocity.x));
    }

    /// <summary>
    /// Facing follows the sign of horizontal velocity. It is not flipped during a dodge, so the
    /// backward dodge keeps the player facing forward.
    /// </summary>
    void UpdateFacingDirection()
    {
        if (rigidBody.velocity.x > 0 && !facingRight)
        {
            if (!isDodge)
            {
                Flip();
            }
        }
        else if (rigidBody.velocity.x < 0 && facingRight)
        {
            if (!isDodge)
            {
                Flip();
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Animation, facing and ground checks run on every copy, before the owner check.
        UpdateIsRunning();
        UpdateFacingDirection();
        GroundCheck();

        if (!m_PhotonView.isMine)
        {
            //OTHER PLAYER
            return;
        }

        if (flagDeath)
        {
            return;
        }

        // Touch buttons are read only by the owner and only while alive.
        if (TCKInput.GetButtonDown("Jump"))
        {
            onJumpPRESS();           
        }

        if (TCKInput.GetButtonDown("Slash"))
        {
            onAttackPRESS();
        }

        if (TCKInput.GetButtonDown("Shoot"))
        {
            onShootPRESS();
        }

        if (TCKInput.GetButtonDown("Dodge"))
        {
            onDodgePRESS();
        }
    }

    /// <summary>
    /// The first press (JumpCount 0) counts the jump and arms canDoubleJump; a second press while
    /// armed jumps again and disarms it. Within this class JumpCount returns to 0 only inside a
    /// liquid trigger. Each jump clears isAttack.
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
        else if (canDoubleJump)
        {
            isAttack = false;
            Jump();
            canDoubleJump = false;
        }
    }

    public void onDodgePRESS()
    {
        // A new dodge can't start while one is running; the RPC then plays it on every copy.
        if (!isDodge)
        {
            m_PhotonView.RPC("onDodge", PhotonTargets.All);
        }
    }

    public void onShootPRESS()
    {
        // Shooting is blocked while the health component reports invul.
        if (!mPlayerHealthMultiplayer.invul)
        {
            m_PhotonView.RPC("onShootBullet", PhotonTargets.All);
        }
    }

    public void onAttackPRESS()
    {
        m_PhotonView.RPC("onAttackPRESS", PhotonTargets.All);
    }

    /// <summary>
    /// Ends a dodge, climb jump or knockback after 0.25 s. Clearing isDodge lets input and the
    /// velocity write in working() resume, and horizontal motion is stopped.
    /// </summary>
    protected IEnumerator resetDodge()
    {
        yield return new WaitForSeconds(0.25f);
        isDodge = false;
        rigidBody.velocity = new Vector2(0, rigidBody.velocity.y);
    }

    void Jump()
    {
        if (climb)
        {
            ClimbJump();
        }
        else
        {
            // Vertical velocity is zeroed first, so a double jump gets the same lift whether the
            // player is rising or falling.
            rigidBody.velocity = new Vector2(rigidBody.velocity.x, 0);
            rigidBody.AddForce(new Vector2(0, jumpForce));
        }

        // Only the owner calls Jump, so this RPC is how the other clients play the jump sound.
        m_PhotonView.RPC("onAudioJump", PhotonTargets.All);
    }

    [PunRPC]
    public void onAudioJump()
    {
        mAudio.PlayOneShot(jumpClips[0]);
    }

    /// <summary>
    /// Any pending reset is stopped before a new one starts, so each dodge, climb jump or knockback
    /// gets a full 0.25 s and an older reset can't clear isDodge early.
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
    /// Kicks away opposite to facing. Facing right, it sets velocity left at moveForce, then adds
    /// that same x plus jumpForce as a force. isDodge keeps working() from overwriting this until
    /// resetDodge runs.
    /// </summary>
    void ClimbJump()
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
    /// Runs on every copy. Only the owner spawns the networked effect 2 units below the player. The
    /// dodge moves opposite to facing at twice maxSpeed: with maxSpeed 10 that is 20 units/s for
    /// the 0.25 s window.
    /// </summary>
    [PunRPC]
    void onDodge()
    {
        Vector3 _effectPosition = new Vector3(transform.position.x, transform.position.y - 2);
        if (m_PhotonView.isMine)
        {
            PhotonNetwork.Instantiate("dodgeEffectM", _effectPosition, transform.rotation, 0);
        }

        if (facingRight)
        {
            isDodge = true;
            anim.SetTrigger("Dodge");
            rigidBody.velocity = Vector2.left * (maxSpeed * 2);
            coroutineResetDodge();
        }
        else
        {
            isDodge = true;
            anim.SetTrigger("Dodge");
            rigidBody.velocity = Vector2.right * (maxSpeed * 2);
            coroutineResetDodge();
        }
    }

    /// <summary>
    /// Climbing only takes effect in the air, where vertical speed is zeroed and gravity drops to
    /// gravityScaleCLIMB. On the ground, or when climb is false, the gravity captured in Start
    /// comes back.
    /// </summary>
    public void isClimb(bool climb)
    {
        try
        {
            this.climb = climb;
            if (climb && !grounded)
            {
                anim.SetBool("Climb", true);
                rigidBody.velocity = new Vector2(rigidBody.velocity.x, 0);
                rigidBody.gravityScale = gravityScaleCLIMB;
            }
            else
            {
                anim.SetBool("Climb", false);
                rigidBody.gravityScale = gravityScale;
            }
        }
        catch (System.Exception)
        {
        }
    }

    /// <summary>
    /// Applied only on the owner's copy. Horizontal knockback is hurtForce / 4.5, taken before
    /// defense; vertical lift is hurtForce minus 40 per hurtDefense point, clamped at 0. Example:
    /// 900 with defense 5 gives x 200 and y 700; with defense 30 the lift is 0. Direction 1 pushes
    /// right, any other value left.
    /// </summary>
    [PunRPC]
    public void onPowerForceHurt(float actualDirection, float hurtForce)
    {
        if (m_PhotonView.isMine)
        {
            float jumpXforce = (hurtForce / 4.5f);
            hurtForce -= (mPlayerManager.hurtDefense * 40);

            if (hurtForce < 0)
            {
                hurtForce = 0;
            }
            Debug.Log("hurtForce = " + hurtForce);

            if (jumpXforce < 0)
            {
                jumpXforce = 0;
            }

            if (actualDirection == 1f)
            {
                isDodge = true;
                rigidBody.AddForce(new Vector2(Vector2.right.x * jumpXforce, hurtForce));
                coroutineResetDodge();
            }
            else
            {
                isDodge = true;
                rigidBody.AddForce(new Vector2(Vector2.left.x * jumpXforce, hurtForce));
                coroutineResetDodge();
            }
        }

    }

    /// <summary>
    /// Ends the match for this copy. StopAllCoroutines cancels any pending respawn or dodge reset.
    /// The body is frozen and parked at (15, 30), flagDeath halts Update and FixedUpdate, and the
    /// child graphic and health component are turned off.
    /// </summary>
    public void stopEverything()
    {
        StopAllCoroutines();

        if (m_PhotonView.isMine)
        {
            PanelRespawn.GetComponent<CanvasGroup>().alpha = 0;
        }

        rigidBody.gravityScale = 0;
        transform.position = new Vector2(15, 30);
        flagDeath = true;

        // Child 0 is used as the visible player object when none is assigned; onDEAD and
        // reactiveObject use the same fallback.
        if (Player == null)
        {
            Player = transform.GetChild(0).gameObject;
        }
        Player.SetActive(false);

        if (m_PhotonView.isMine)
        {
            cameraGui.enabled = false;
        }

        if (mPlayerHealthMultiplayer.healthBarSlider != null)
        {
            mPlayerHealthMultiplayer.healthBarSlider.gameObject.SetActive(false);
        }
        mPlayerHealthMultiplayer.enabled = false;
    }

    [PunRPC]
    public void onDeadMultiplayer()
    {
        onDEAD();
    }

    /// <summary>
    /// Shakes the main camera on each client that gets the RPC. camShake is looked up lazily
    /// because Start sets it only on the owner.
    /// </summary>
    [PunRPC]
    public void OnCameraShake()
    {
        if (camShake == null)
        {
            camShake = Camera.main.GetComponent<CameraShake>();
        }

        camShake.shake = 1.2f;
        camShake.enabled = true;
    }

    /// <summary>
    /// Hides the player, disables gravity and health, and on the owner turns off the touch GUI and
    /// spawns a networked tomb. reactiveObject then undoes all of this, unless stopEverything
    /// cancels it.
    /// </summary>
    void onDEAD()
    {
        flagDeath = true;

        if (Player == null)
        {
            Player = transform.GetChild(0).gameObject;
        }
        Player.SetActive(false);
        rigidBody.gravityScale = 0;

        m_PhotonView.RPC("OnCameraShake", PhotonTargets.All);

        if (m_PhotonView.isMine)
        {
            cameraGui.enabled = false;
            GameObject _tomb = PhotonNetwork.Instantiate("DIETomb", transform.position, transform.rotation, 0);
            _tomb.GetComponentInChildren<TombMultiplayer>().setImage(mPlayerManager._TOMB.Name);
        }

        if (mPlayerHealthMultiplayer.healthPanel != null)
        {
            mPlayerHealthMultiplayer.healthPanel.SetActive(false);
        }

        if (mPlayerHealthMultiplayer.healthBarSlider != null)
        {
            mPlayerHealthMultiplayer.healthBarSlider.gameObject.SetActive(false);
        }
        mPlayerHealthMultiplayer.enabled = false;

        // Started by name, so StopAllCoroutines in stopEverything can cancel the respawn.
        StartCoroutine("reactiveObject");
    }

    /// <summary>
    /// Both branches take 4.25 s to reach the spawn move. The owner waits 1 + 0.65 s and counts 3,
    /// 2, 1 over 1 + 1 + 0.6 s; other copies wait 1 + 0.65 + 2.6 s. Range(0, 2) returns 0 or 1, so
    /// at least two Respawn points are needed.
    /// </summary>
    IEnumerator reactiveObject()
    {
        int random = UnityEngine.Random.Range(0, 2);
        yield return new WaitForSeconds(1f);
        transform.position = new Vector2(15, 30);
        yield return new WaitForSeconds(0.65f);
        if (m_PhotonView.isMine)
        {
            // When a leaving player has set STOP_GAME, the countdown panel stays hidden.
            if (OnJoinedInstantiate.Instance.STOP_GAME)
            {
                PanelRespawn.GetComponent<CanvasGroup>().alpha = 0;
            }
            else
            {
                PanelRespawn.GetComponent<CanvasGroup>().alpha = 1;
            }
            countDown.text = string.Empty + 3;
            yield return new WaitForSeconds(1f);
            countDown.text = string.Empty + 2;
            yield return new WaitForSeconds(1f);
            countDown.text = string.Empty + 1;
            yield return new WaitForSeconds(0.6f);
            countDown.text = "GO!";

            transform.position = new Vector2(spawnersPosition[random].transform.position.x, spawnersPosition[random].transform.position.y);
            yield return new WaitForSeconds(0.4f);
            PanelRespawn.GetComponent<CanvasGroup>().alpha = 0;
        }
        else
        {
            yield return new WaitForSeconds(2.6f);

            transform.position = new Vector2(spawnersPosition[random].transform.position.x, spawnersPosition[random].transform.position.y);
            yield return new WaitForSeconds(0.4f);
        }

        // Gravity, visuals, health and control come back only after the move to the spawn point.
        rigidBody.gravityScale = gravityScale;
        if (Player == null)
        {
            Player = transform.GetChild(0).gameObject;
        }
        Player.SetActive(true);

        flagDeath = false;
        mPlayerHealthMultiplayer.enabled = true;
        mPlayerManager.index = 0;

        if (m_PhotonView.isMine)
        {
            cameraGui.enabled = true;
        }
    }

    /// <summary>
    /// Leaving a LiquidObstacles trigger restores the normal speed cap.
    /// </summary>
    void OnTriggerExit2D(Collider2D col)
    {
        if (col.tag == "LiquidObstacles")
        {
            myVelocity = maxSpeed;
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "LiquidObstacles")
        {
            myVelocity = speedInLiquid;
        }
    }

    /// <summary>
    /// JumpCount is reset on every step inside liquid, so each press takes the first-jump branch of
    /// onJumpPRESS again.
    /// </summary>
    void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "LiquidObstacles")
        {
            myVelocity = speedInLiquid;
            JumpCount = 0;
        }
    }

    public void updateStar()
    {
        // Every copy refills, so the shoot RPC finds the stars on the other clients too.
        AMMO_STARS = 3;
        if (m_PhotonView.isMine)//only the player that shoot
        {
            // Re-enables the first three icons, so Stars must hold at least 3 entries.
            PhotonNetwork.Instantiate("starPickEffectM", transform.position, transform.rotation, 0);
            for (int i = 0; i < 3; i++)
            {
                Stars[i].gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// The int overload of Range excludes 8, so the index is 0 to 7; voicesClipsKills needs at
    /// least eight clips.
    /// </summary>
    public void randomVoiceKillEnemy()
    {
        int rand = UnityEngine.Random.Range(0, 8);
        mAudio.PlayOneShot(voicesClipsKills[rand]);
    }
    
    //PHOTON FUNCTIONS
    public override void OnPhotonPlayerDisconnected(PhotonPlayer other)
    {
        if (PhotonNetwork.isMasterClient)
        {
            Debug.Log("******** Im the master and " + other.NickName + " left the game");
        }
        else
        {
            Debug.Log("******** Im the guest and " + other.NickName + " left the game");
        }

        if (m_PhotonView.isMine)
        {
            if (cameraGui == null)
            {
                GameObject _canvas = GameObject.Find("_TCKCanvas");
                cameraGui = _canvas.GetComponentInChildren<Camera>();
            }
            try
            {
                cameraGui.enabled = false;
            }
            catch (System.Exception ex)
            {
                Debug.Log("exception.. " + ex.Message);
            }

            if (mPlayerHealthMultiplayer.healthPanel != null)
            {
                mPlayerHealthMultiplayer.healthPanel.SetActive(false);
            }

            if (mPlayerHealthMultiplayer.healthBarSlider != null)
            {
                mPlayerHealthMultiplayer.healthBarSlider.gameObject.SetActive(false);
            }
        }

        if (!EXIT_GAME && !OnJoinedInstantiate.Instance.END_GAME)
        {
            EXIT_GAME = true;
            OnJoinedInstantiate.Instance.STOP_GAME = true;
        }
    }
    /// <summary>
    /// Runs on this client when it loses its connection; the nickname is only read, with a fallback
    /// if that fails.
    /// </summary>
    public override void OnDisconnectedFromPhoton()
    {
        string _nick = "NONE...";
        try
        {
            _nick = PhotonNetwork.player.NickName;
        }
        catch (System.Exception ex)
        {
            Debug.Log("Exception --> " + ex.Message);
        }

        if (m_PhotonView.isMine)
        {
            cameraGui.enabled = false;
            if (mPlayerHealthMultiplayer.healthBarSlider != null)
            {
                mPlayerHealthMultiplayer.healthBarSlider.gameObject.SetActive(false);
            }
        }

        if (PhotonNetwork.isMasterClient)
        {
            // The master closes the room, so no new player can join a match that is shutting down.
            PhotonNetwork.room.IsOpen = false;
        }

        if (!EXIT_GAME && !OnJoinedInstantiate.Instance.END_GAME)
        {
            EXIT_GAME = true;
            OnJoinedInstantiate.Instance.STOP_GAME = true;  

            // When the local client is no longer connected and the loading UI isn't showing,
            // onProgress(0, false) is called once, guarded by EXIT_GAME.
            if (!PhotonNetwork.connected && PhotonNetwork.player.IsLocal)
            {
                if (!ExecutorSingleton.Instance.loadingSCRIPT.loadingUI.activeSelf)
                {
                    ExecutorSingleton.Instance.loadingSCRIPT.onProgress(0, false);
                }
                    
            }
        }
    }

    /// <summary>
    /// Does the same UI teardown as a disconnect, then makes the same onProgress(0, false) call
    /// unless the loading UI is already active.
    /// </summary>
    public override void OnLeftRoom()
    {
        Debug.Log("OnLeftRoom()");
        if (cameraGui != null)
        {
            cameraGui.enabled = false;
        }

        if (mPlayerHealthMultiplayer.healthPanel != null)
        {
            mPlayerHealthMultiplayer.healthPanel.SetActive(false);
        }

        if (mPlayerHealthMultiplayer.healthBarSlider != null)
        {
            mPlayerHealthMultiplayer.healthBarSlider.gameObject.SetActive(false);
        }

        if (PhotonNetwork.player.IsLocal)
        {
            if (!ExecutorSingleton.Instance.loadingSCRIPT.loadingUI.activeSelf)
            {
                 ExecutorSingleton.Instance.loadingSCRIPT.onProgress(0, false);
            }
        }
    }
    //PHOTON FUNCTIONS
}
