/*
 * Drives a boss through physics steps. FixedUpdate measures the distance to the target, turns the
 * boss toward it after a half-second delay, feeds speed values to the Animator and calls
 * EnemyPlay. EnemyPlay runs toward the target or, in attack range, lets randomAttack pick one of
 * six timed coroutine patterns. The patterns share flags with FixedUpdate: isAttackState blocks
 * running and new attacks, isNoReverseface blocks turning, STOP_ALL hands velocity to the dash
 * branch, and endOfPatter allows one pattern at a time. Facing is the sign of localScale.x, and
 * forward is along -localScale.x.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CalveLin;

/**
 * Pattern 3 AI creations
 * with script animations
 * objects creations
 * objects destroy
 * 
 * Script is based only for Metal Knight AI alone
 */

public class AIBossPattern_3 : AIEnemy {

	public MovingPattern platformEVIL;
	public CameraShake camShake;
	/// <summary>
	/// Facing sign last applied to localScale.x; FixedUpdate compares the target's side against it
	/// to decide when to turn.
	/// </summary>
	public float actualSEE;
	/// <summary>
	/// True while a reverseFace coroutine is pending, so at most one turn is queued at a time.
	/// </summary>
	public bool changeFACE;
	IEnumerator oldReverseFace;
	/// <summary>
	/// The running pattern coroutine, kept so stopBoss can stop it.
	/// </summary>
	IEnumerator PATTERNS;
	
	private const string IDLE = "idle";
	public string IDLE2 = "idle2";
	public string IDLE3 = "idle3";
	/// <summary>
	/// Keeps stopBoss from replaying idle on every physics step while no target exists.
	/// </summary>
	bool isInIDLE;

	public string ATTACK1 = "Attack1";
	public string ATTACK2 = "Attack2";
	public string ATTACK3 = "Attack3";
	public string ATTACK4 = "Attack4";
	public string ATTACK5 = "Attack5";
	public string FIRE_ATTACK = "Fire";

	private const string BackDodge = "BackDodge";

	public Color COLOR_SLASH;
	public SpriteRenderer[] slashes;
	/// <summary>
	/// True when no pattern is running; randomAttack starts one only while it is set, and each
	/// pattern sets it again at its end.
	/// </summary>
	public bool endOfPatter = true;
	public float vSpeed;
	public float timeToDash = 6f;
	public float moveSPEED = 20f;
	public float attackDASHSPEED = 45f;
	public float superJumpForce = 1500f;
	public float rangeToAttack = 40f;
	/// <summary>
	/// While set, the boss neither turns toward the target nor runs to it.
	/// </summary>
	public bool isNoReverseface;

	/**	Boss attacks*/
	public Transform target;
	Transform enemy;
	/** Stop all update event method */
	public bool STOP_ALL;
	/** dash flag  */
	bool isDashDamage;
	

	/** Ai bot pattern movement */
	public MovingPattern mMovingPattern;
	public int nEnemyAttacks;
	/** Fireing flag */
	public bool isFIRING;
	
	/** Controller Animate local variable flags */
	public float rangeToRun;
	float distance;
	float horizontal;
	float range;
	public float actualDirection;
	public Rigidbody2D mRigidBody;
	Vector3 theScale;
	
	/** Animation long name sharing*/
	const string Speed 						= "Speed";
	const string strVSpeed 					= "vSpeed";
	const string Dash						= "Dash";
	const string Attack						= "Attack";
	const string FallAttack					= "FallAttack";

	/// <summary>
	/// Opens a window after a jump during which a fast fall triggers onFallAttack.
	/// </summary>
	bool attackOnFall;

	public bool isInFiring;
	void Start () {

		if(ExecutorSingleton.Instance.TARGET != null){
			target = ExecutorSingleton.Instance.TARGET.transform;
		}
		anim = GetComponent<Animator>();
		mRigidBody = GetComponent<Rigidbody2D>();

		/** Our enemy distance or range to hero*/
		range = 2000.0F;

		if(mMovingPattern == null) {
			STOP_ALL = false;
		}
		else {
			mMovingPattern.enabled 		= false;
		}

		foreach (SpriteRenderer slash in slashes) {
			slash.color = COLOR_SLASH;
		}
		// Starts with scale.x 1, which the movement code treats as facing toward -x.
		transform.localScale = new Vector3(1 , transform.localScale.y, transform.localScale.z);
	}

	void OnEnable(){
		mRigidBody.velocity 		= new Vector2 (0f, 0f);
		theScale = transform.localScale;
	}
	void EnemyPlay() {

		if(target != null) {
			onEnemyActionDoing();
		}
		else {
			anim.Play(IDLE);

			if(ExecutorSingleton.Instance.TARGET != null) {

				target = ExecutorSingleton.Instance.TARGET.transform;
			}
		}
	}

	/// <summary>
	/// Stops the current pattern and drops to idle. endOfPatter is reset with it, so randomAttack
	/// can start a new pattern once a target is found again.
	/// </summary>
	private void stopBoss(){
		if (PATTERNS != null) {
			StopCoroutine(PATTERNS);
			endOfPatter = true;
		}
		STOP_ALL = false;
		isAttackState = false;
		if (!isInIDLE){
			anim.Play (IDLE);
			isInIDLE = true;
		}
		mRigidBody.velocity = new Vector2 (0f,mRigidBody.velocity.y);
		if (ExecutorSingleton.Instance.TARGET != null){
			target = ExecutorSingleton.Instance.TARGET.transform;
			isInIDLE = false;
		}
	}
	/** jump to up at ground */
	void Jump() {
		// Pushes up and forward, e.g. scale.x 1 with superJumpForce 1500 gives a force of (-900,
		// 1500).
		mRigidBody.AddForce(new Vector2(900f * -transform.localScale.x, superJumpForce));
	}
	/** Run to player if its far away and boss is waay idle mode*/
	void RunToPlayer() {
		// Sets the velocity directly and keeps the vertical speed, e.g. scale.x 1 and moveSPEED 20
		// give an x velocity of -20.
		if(!isNoReverseface)
			mRigidBody.velocity 		= new Vector2 (-transform.localScale.x * moveSPEED, mRigidBody.velocity.y);
	}
	/** flip body bot ai */
	public override void Flip ()
	{
		theScale 			= transform.localScale;
		theScale.x 			*= -1;
		transform.localScale= theScale; 
		// Keeps actualSEE matched to the new scale so FixedUpdate does not at once schedule a turn
		// back.
		actualSEE = transform.localScale.x;
	}
	void FixedUpdate () {
		if (!STOP_ALL){
			
			if (target != null){
				
				range 		= Vector2.Distance(transform.position, target.position);
				
				// Positive when the target is to the left. Mathf.Sign gives +1 for that and for
				// zero, which matches scale.x 1 moving toward -x.
				distance	=	transform.position.x - target.position.x;
				theScale 	= transform.localScale;
				/** Flip from back to front */
				actualDirection = Mathf.Sign(distance);
				// changeFACE stops a new turn from being queued every step during the 0.5 s delay.
				if (actualDirection != actualSEE && !isNoReverseface && !changeFACE){
					changeFACE = true;
					if (oldReverseFace != null) {
						StopCoroutine(oldReverseFace);
						oldReverseFace = reverseFace();
						StartCoroutine(oldReverseFace);
					}else{
						oldReverseFace = reverseFace();
						StartCoroutine(oldReverseFace);
					}
				}
			}else {
				stopBoss();
			}
			// Clamped so the Animator's Speed never exceeds 1; a velocity of -20 gives 1.
			horizontal 	= mRigidBody.velocity.x;
			horizontal 	= Mathf.Clamp (horizontal, -1f, 1f);
			
			// jump speed
			vSpeed 		= mRigidBody.velocity.y;
			anim.SetFloat(Speed, Mathf.Abs(horizontal));
			anim.SetFloat(strVSpeed, vSpeed);
			EnemyPlay();
		}else if(isDashDamage) {
			// While a dash holds STOP_ALL, velocity is forced every step: scale.x 1 and
			// attackDASHSPEED 45 give -45.
			mRigidBody.velocity 		= new Vector2 (-transform.localScale.x * attackDASHSPEED, mRigidBody.velocity.y);
		}else if(isFIRING) {
			
			
		}
		// Runs even while STOP_ALL is set; stopBoss clears it, so losing the target also ends dash
		// movement.
		if(target == null) {
			stopBoss();
		}
	}
	IEnumerator reverseFace(){
		yield return new WaitForSeconds(0.5f);
		if (!isNoReverseface){
			// Uses distance as measured after the delay, so the boss faces where the target is
			// then, not where it was when the turn was queued.
			theScale.x 			= Mathf.Sign(distance);
			transform.localScale= theScale;
			actualSEE = transform.localScale.x;
		}
		changeFACE = false;
	}
	/** Behaviour when attacking with dash */
	IEnumerator onDashATTACK() {
		
		STOP_ALL				= true;
		isDashDamage			= true;
		anim.Play(Dash);
		yield return new WaitForSeconds(timeToDash);
		
		isDashDamage			= false;
		STOP_ALL				= false;
		anim.Play(IDLE);
	}

	public void randomAttack() {
		// Cleared at once so the next physics step cannot start a second pattern.
		if (endOfPatter) {
			endOfPatter = false;
			switch (RandomManager.randomAIAttack(nEnemyAttacks)) {
				case 1:
				PATTERNS = PATTERN1();
				StartCoroutine(PATTERNS);
				break;
				case 2:
				PATTERNS = PATTERN2();
				StartCoroutine(PATTERNS);
				break;
				case 3:
				PATTERNS = PATTERN3();
				StartCoroutine(PATTERNS);
				break;
				case 4:
				PATTERNS = PATTERN4();
				StartCoroutine(PATTERNS);
				break;
				case 5:
				PATTERNS = PATTERN5();
				StartCoroutine(PATTERNS);
				break;
				case 6:
				PATTERNS = PATTERN6();
				StartCoroutine(PATTERNS);
				break;
			}
		}
	}

	IEnumerator PATTERN1() {
		isAttackState 		  = true;
		isNoReverseface 	  = true;
		anim.Play(ATTACK1);
		yield return new WaitForSeconds(1.65f);
		
		isNoReverseface 	  = false;
		anim.Play(IDLE);
		yield return new WaitForSeconds(0.20f);
		isAttackState 		  = false;
		yield return new WaitForSeconds(0.25f);
		Jump();
		yield return new WaitForSeconds(0.60f);
		
		// The integer Random.Range excludes 3, so 1 (one chance in three) picks ATTACK4, while 0
		// or 2 pick ATTACK2 followed by another jump.
		int random			  = Random.Range(0, 3);
		if (random == 1) {
			isAttackState 		  = true;
			isNoReverseface 	  = true;
			anim.Play(ATTACK4);
			yield return new WaitForSeconds(1.75f);
			
			anim.Play(IDLE);
			yield return new WaitForSeconds(0.240f);
			isNoReverseface 	  = false;
			isAttackState 		  = false;
		}
		else {
			isAttackState 		  = true;
			isNoReverseface 	  = true;
			anim.Play(ATTACK2);
			yield return new WaitForSeconds(1.65f);
			
			anim.Play(IDLE);
			yield return new WaitForSeconds(0.240f);
			isNoReverseface 	  = false;
			isAttackState 		  = false;
			yield return new WaitForSeconds(0.25f);
			Jump();
			yield return new WaitForSeconds(0.60f);
		}
		
		anim.Play(IDLE);
		// voiceClips needs index 0 here; PATTERN2 also uses index 1 and onFallAttack uses index 2.
		mAudio.PlayOneShot(voiceClips[0]);
		yield return new WaitForSeconds(1.0f);
		isAttackState 		  = false;
		endOfPatter = true;
	}

	IEnumerator PATTERN2() {
		
		isAttackState 		  = true;
		anim.Play(IDLE3);
		mAudio.PlayOneShot(voiceClips[1]);
		yield return new WaitForSeconds(1.0f);
		
		// The dash runs as its own coroutine; waiting timeToDash here makes the jump follow the
		// end of the dash.
		StartCoroutine(onDashATTACK());
		yield return new WaitForSeconds(timeToDash);
		
		Jump();
		// For 0.9 s after the jump, a fall speed of -30 or less plays the fall attack through
		// onEnemyActionDoing.
		attackOnFall = true;
		yield return new WaitForSeconds(0.90f);
		
		attackOnFall = false;
		yield return new WaitForSeconds(2.00f);
		
		anim.Play(IDLE);
		mAudio.PlayOneShot(voiceClips[0]);
		yield return new WaitForSeconds(1.0f);
		isAttackState = false;
		endOfPatter = true;
	}

	IEnumerator PATTERN3() {
		
		isAttackState 		  = true;
		Jump();
		attackOnFall = true;
		yield return new WaitForSeconds(0.90f);
		
		attackOnFall = false;
		yield return new WaitForSeconds(1.20f);
		
		anim.Play(IDLE);
		yield return new WaitForSeconds(0.25f);
		
		Jump();
		yield return new WaitForSeconds(0.65f);
		anim.Play(IDLE);
		mAudio.PlayOneShot(voiceClips[0]);
		yield return new WaitForSeconds(0.45f);
		isAttackState = false;
		endOfPatter = true;
	}

	IEnumerator PATTERN4() {
		isAttackState 		  = true;
		isNoReverseface 	  = false;
		Dodge();
		yield return new WaitForSeconds(0.45f);
		// isInFiring stops obstacle hits from flipping the boss mid-shot.
		isInFiring 		  = true;
		anim.Play(FIRE_ATTACK);
		yield return new WaitForSeconds(0.65f);
		// Four shots in all: one after the first dodge and three after the second.
		fireFire();
		yield return new WaitForSeconds(0.5f);
		isInFiring		  = false;
		Dodge();
		yield return new WaitForSeconds(0.5f);
		isInFiring		  = true;
		anim.Play(FIRE_ATTACK);
		yield return new WaitForSeconds(0.65f);
		fireFire();
		yield return new WaitForSeconds(1.1f);
		fireFire();
		yield return new WaitForSeconds(1.5f);
		fireFire();
		yield return new WaitForSeconds(0.8f);
		
		isInFiring			= false;
		anim.Play(IDLE);
		mAudio.PlayOneShot(voiceClips[0]);
		yield return new WaitForSeconds(0.75f);
		isAttackState = false;
		endOfPatter = true;
	}

	IEnumerator PATTERN5() {
		isAttackState = true;
		anim.Play(ATTACK5);
		isNoReverseface = true;
		// The shake component must be on the main camera before the shake starts 1.25 s later.
		camShake = Camera.main.GetComponent<CameraShake>();
		yield return new WaitForSeconds(1.25f);
		
		camShake.shake = 10f;
		camShake.enabled = true;
		yield return new WaitForSeconds(1.50f);
		
		platformEVIL.isEnemyPlatform = true;
		yield return new WaitForSeconds(6.50f);
		platformEVIL.isEnemyPlatform = false;
		anim.Play(IDLE);
		isNoReverseface = false;
		mAudio.PlayOneShot(voiceClips[0]);
		yield return new WaitForSeconds(0.7f);
		isAttackState = false;
		endOfPatter = true;
	}
	IEnumerator PATTERN6() {
		
		isAttackState = true;
		isNoReverseface 	  = true;
		anim.Play(ATTACK1);
		yield return new WaitForSeconds(1.65f);
		
		isNoReverseface 	  = false;
		isAttackState = false;
		anim.Play(IDLE);
		yield return new WaitForSeconds(0.25f);
		Jump();
		yield return new WaitForSeconds(0.7f);
		// 1 gives ATTACK4, 2 gives ATTACK2, and 0 skips straight to the closing ATTACK4.
		int random			  = Random.Range(0, 3);
		if (random == 1) {
			isAttackState 		  = true;
			isNoReverseface 	  = true;
			anim.Play(ATTACK4);
			yield return new WaitForSeconds(1.75f);
			
			isNoReverseface 	  = false;
			Jump();
			yield return new WaitForSeconds(0.7f);
		}else if (random == 2) {
			
			isAttackState 		  = true;
			isNoReverseface 	  = true;
			anim.Play(ATTACK2);
			yield return new WaitForSeconds(1.65f);
			
			isNoReverseface 	  = false;
			Jump();
			yield return new WaitForSeconds(0.7f);
			
			
		}
		isAttackState = false;
		anim.Play(IDLE);
		yield return new WaitForSeconds(0.7f);
		
		isAttackState 		  = true;
		isNoReverseface 	  = true;
		anim.Play(ATTACK4);
		yield return new WaitForSeconds(1.75f);
		isNoReverseface 	  = false;
		isAttackState 		  = false;
		anim.Play(IDLE);
		yield return new WaitForSeconds(0.25f);
		Jump();
		
		yield return new WaitForSeconds(0.7f);
		endOfPatter = true;
	}
	/** Attach in [bot] prefab */
	public void fireFire() {
		// Needs a ShootAtPlayerInRange component on this same object.
		GetComponent<ShootAtPlayerInRange>().Fire();
	}

	private void resetDodge()
	{
		StartCoroutine(resetKinematics());
	}
	
	public void onEnemyActionDoing() {
		
		// Runs only between the two ranges: with rangeToAttack 40, a distance of 50 runs the boss
		// if rangeToRun is at least 50.
		if(range <= rangeToRun && range > rangeToAttack && !isAttackState) {
			
			RunToPlayer();
		}
		// FlagOnFall latches so a single fall triggers onFallAttack only once.
		if(vSpeed 	<= -30f && attackOnFall && !FlagOnFall) {
			FlagOnFall = true;
			onFallAttack();
		}
		if(range <= rangeToAttack && !isAttackState) {
			/** Random attack for boss */
			randomAttack();
		}
	}
	
	public void onFallAttack(){
		anim.Play(FallAttack);
		mAudio.PlayOneShot(voiceClips[2]);
	}

	void falseKinematics() {
		mRigidBody.isKinematic = false;
	}

	IEnumerator resetKinematics() {
		// Holds the body kinematic from 0.12 s to 0.24 s after a dash or dodge.
		yield return new WaitForSeconds(0.12f);
		mRigidBody.isKinematic = true;
		yield return new WaitForSeconds(0.12f);
		mRigidBody.isKinematic = false;
	}
	
	public override void onObstacleHit() {
		base.onObstacleHit();
		// While firing, the boss keeps its facing; otherwise an obstacle hit turns it around.
		if(!isInFiring)
			Flip();
	}
	/// <summary>
	/// Dashes forward with STOP_ALL set so FixedUpdate leaves the velocity alone, then idles and
	/// frees the boss for the next pattern.
	/// </summary>
	IEnumerator PATTERN_DASH(){
		STOP_ALL = true;
		isAttackState = true;
		isNoReverseface 	  = false;
		onDashCenterGO();
		yield return new WaitForSeconds(0.55f);
		anim.Play(IDLE);
		mAudio.PlayOneShot(voiceClips[0]);
		yield return new WaitForSeconds(0.7f);
		STOP_ALL = false;
		isAttackState = false;
		endOfPatter = true;
	}
	private void onDashCenterGO() {
		// Exact comparison: scale.x 1 dashes toward -x (forward) and any other value toward +x, at
		// 3.5 × moveSPEED, 70 by default.
		if(transform.localScale.x == 1){
			
			anim.Play(Dash);
			mRigidBody.velocity 		= Vector2.left	* moveSPEED * 3.5f;
			resetDodge();
		}
		else{
			anim.Play(Dash);
			mRigidBody.velocity 		= Vector2.right * moveSPEED * 3.5f;
			resetDodge();
		}
	}

	private void Dodge() {
		// Moves opposite to facing. scale.x -1 faces +x, so the dodge goes toward -x at 2.5 ×
		// moveSPEED, 50 by default; any other value goes toward +x.
		if(transform.localScale.x == -1){
			
			anim.Play(BackDodge);
			mRigidBody.velocity 		= Vector2.left	* moveSPEED * 2.5f;
			resetDodge();
		}
		else{
			anim.Play(BackDodge);
			mRigidBody.velocity 		= Vector2.right * moveSPEED * 2.5f;
			resetDodge();
		}
	}
}
