/*
 * Runs the sword combo for a networked duel player. onAttackPRESS is a PunRPC, so a remote call
 * can run it too. It plays the next strike's animation and sound for the current weapon, then
 * starts three coroutines: timeToResetAttack returns the player to idle and moves to the next
 * strike, timeToResetALL drops the combo after an idle gap, and onAttack clears the attack flag
 * and restores speed. changeWEAPON sets the weapon type, the reset window and the idle state that
 * strikes return to. The press handler and the coroutines share incrementalCombo and isStop, and
 * player must be assigned before any call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// ComboSystem's combo for a duel player: the same strikes, timings and clips, driving a
/// Controller2DMultiplayer.
/// </summary>
public class ComboSystemMultiplayer : MonoBehaviour {

    /// <summary>
    /// Index of the next strike, from 0 to 3. timeToResetAttack raises it when a strike ends, and
    /// the fourth strike or timeToResetALL sets it back to 0.
    /// </summary>
    private int incrementalCombo;
    /// <summary>
    /// Set when a strike starts and cleared when its timeToResetAttack ends. Presses in between
    /// still restart the timers but start no strike.
    /// </summary>
    private bool isStop;
    /// <summary>
    /// Seconds without a press before the combo drops back to its first strike; changeWEAPON
    /// overwrites it.
    /// </summary>
    public float timeReset = timeL;
    /// <summary>
    /// The animator state that timeToResetAttack plays when a strike ends.
    /// </summary>
    public string IDLE = idleName;
    public Controller2DMultiplayer player;
    private float velocityForAttack = 3.5f;
    /// <summary>
    /// Picks the strike set (1 the PlayerAttack states, 2 Medium, 3 Heavy) and onAttack's delay.
    /// </summary>
    private int ATTACK_TYPE = 1;
	
    /// <summary>
    /// Stored so a later press can stop this same coroutine instance before starting a new one.
    /// </summary>
    private IEnumerator oldAttackCoroutine;
    /// <summary>
    /// The pending timeToResetALL, kept so the next press can stop this same instance.
    /// </summary>
    private IEnumerator oldCoroutine;

	
    /// <summary>
    /// Animator state names, played with Play(name, -1, 0) so a repeated strike restarts from its
    /// first frame.
    /// </summary>
    private const string PlayerAttack1 = "PlayerAttack1";
    private const string PlayerAttack2 = "PlayerAttack2";
    private const string PlayerAttack3 = "PlayerAttack3";
    private const string PlayerAttack4 = "PlayerAttack4";

    private const string MediumAttack1 = "MediumAttack1";
    private const string MediumAttack2 = "MediumAttack2";
    private const string MediumAttack3 = "MediumAttack3";
    private const string MediumAttack4 = "MediumAttack4";

    /// <summary>
    /// Heavy has two states, so its four strikes alternate HeavyAttack1, 2, 1, 2.
    /// </summary>
    private const string HeavyAttack1 = "HeavyAttack1";
    private const string HeavyAttack2 = "HeavyAttack2";

    /// <summary>
    /// Reset windows in seconds for weapons 1, 2 and 3, which changeWEAPON copies into timeReset.
    /// </summary>
    private const float timeL = 0.5f;
    private const float timeM = 0.7f;
    private const float timeH = 1.2f;

    /// <summary>
    /// IDLE2 is the animator bool parameter; only weapon 2 sets it true.
    /// </summary>
    private const string idleName = "idle";
    private const string idleName2 = "idle2";
    private const string IDLE2 = "IDLE2";


    /// <summary>
    /// Any value other than 1, 2 or 3 leaves the weapon state unchanged.
    /// </summary>
    public void changeWEAPON(int weaponType)
    {

        switch (weaponType)
        {
            case 1:
                timeReset = timeL;
                ATTACK_TYPE = weaponType;
                player.anim.SetBool(IDLE2, false);
                player.anim.Play(idleName);
                IDLE = idleName;

                break;
            case 2:
                ATTACK_TYPE = weaponType;
                timeReset = timeM;
                player.anim.SetBool(IDLE2, true);
                player.anim.Play(idleName2);
                IDLE = idleName2;
                break;
            // Heavy shows idle2 at the switch but keeps IDLE at "idle", so each heavy strike ends
            // in idle.
            case 3:
                ATTACK_TYPE = weaponType;
                timeReset = timeH;
                player.anim.SetBool(IDLE2, false);
                player.anim.Play(idleName2);
                IDLE = idleName;
                break;
        }
    }
    /// <summary>
    /// Presses are ignored while dodging or climbing.
    /// </summary>
    [PunRPC]
    public void onAttackPRESS()
    {
        if (!player.isDodge && !player.climb)
        {
            // Slows the grounded player to 3.5; onAttack restores maxSpeed afterwards.
            if (player.grounded)
                player.myVelocity = velocityForAttack;

            // Only one strike starts per step; timeToResetAttack clears isStop, e.g. light after
            // 0.10 + 0.13 = 0.23 s.
            if (!isStop)
            {
                isStop = true;
                // incrementalCombo runs 0 to 3; the fourth strike resets it to 0.
                switch (incrementalCombo)
                {
                    case 0:
                        switch (ATTACK_TYPE)
                        {
                            case 1:
                                player.anim.Play(PlayerAttack1, -1, 0);
                                // slashClips and MediumSlashClips need at least four entries, and
                                // HeavySlashClips at least one.
                                player.mAudio.PlayOneShot(player.slashClips[0]);
                                StartCoroutine(timeToResetAttack(1, 0.10f, 0.130f));
                            break;

                            // A medium first strike frees the next press after 0.20 + 0.22 = 0.42
                            // s, and a heavy one after 0.32 + 0.22 = 0.54 s.
                            case 2:
                                player.anim.Play(MediumAttack1, -1, 0);
                                player.mAudio.PlayOneShot(player.MediumSlashClips[0]);
                                StartCoroutine(timeToResetAttack(1, 0.20f, 0.220f));
                            break;
                            case 3:
                                // Every heavy strike plays HeavySlashClips[0].
                                player.anim.Play(HeavyAttack1, -1, 0);
                                player.mAudio.PlayOneShot(player.HeavySlashClips[0]);
                                StartCoroutine(timeToResetAttack(1, 0.320f, 0.220f));
                            break;
                        }
                    break;

                    case 1:
                        switch (ATTACK_TYPE)
                        {
                            case 1:
                                player.anim.Play(PlayerAttack2, -1, 0);
                                player.mAudio.PlayOneShot(player.slashClips[1]);
                                StartCoroutine(timeToResetAttack(2, 0.10f, 0.130f));
                            break;
                            // The medium second strike returns to idle after 0.20 + 0.20 = 0.40 s,
                            // and the other medium strikes after 0.42 s.
                            case 2:
                                player.anim.Play(MediumAttack2, -1, 0);
                                player.mAudio.PlayOneShot(player.MediumSlashClips[1]);
                                StartCoroutine(timeToResetAttack(2, 0.20f, 0.200f));
                            break;
                            case 3:
                                player.anim.Play(HeavyAttack2, -1, 0);
                                player.mAudio.PlayOneShot(player.HeavySlashClips[0]);
                                StartCoroutine(timeToResetAttack(2, 0.320f, 0.220f));
                            break;
                        }
                    break;
                    case 2:
                        switch (ATTACK_TYPE)
                        {
                            // The third light strike plays slashClips[3] and the fourth plays
                            // slashClips[2].
                            case 1:
                                player.anim.Play(PlayerAttack3, -1, 0);
                                player.mAudio.PlayOneShot(player.slashClips[3]);
                                StartCoroutine(timeToResetAttack(3, 0.10f, 0.130f));
                            break;
                            case 2:
                                player.anim.Play(MediumAttack3, -1, 0);
                                player.mAudio.PlayOneShot(player.MediumSlashClips[2]);
                                StartCoroutine(timeToResetAttack(3, 0.20f, 0.220f));
                            break;
                            case 3:
                                player.anim.Play(HeavyAttack1, -1, 0);
                                player.mAudio.PlayOneShot(player.HeavySlashClips[0]);
                                StartCoroutine(timeToResetAttack(3, 0.320f, 0.220f));
                            break;
                        }
                    break;
                    case 3:
                        switch (ATTACK_TYPE)
                        {
                            case 1:
                                player.anim.Play(PlayerAttack4, -1, 0);
                                player.mAudio.PlayOneShot(player.slashClips[2]);
                                // The fourth light strike waits 0.11 + 0.13 = 0.24 s, and n = 4
                                // sends the count back to 0.
                                StartCoroutine(timeToResetAttack(4, 0.11f, 0.130f));
                            break;
                            case 2:
                                player.anim.Play(MediumAttack4, -1, 0);
                                player.mAudio.PlayOneShot(player.MediumSlashClips[3]);
                                StartCoroutine(timeToResetAttack(4, 0.20f, 0.220f));
                            break;
                            case 3:
                                player.anim.Play(HeavyAttack2, -1, 0);
                                player.mAudio.PlayOneShot(player.HeavySlashClips[0]);
                                StartCoroutine(timeToResetAttack(4, 0.320f, 0.220f));
                            break;
                        }
                    break;
                }
            }
            // Runs on every accepted press, even mid-strike, so each press restarts the timeReset
            // window.
            if (oldCoroutine != null)
            {
                StopCoroutine(oldCoroutine);
                oldCoroutine = timeToResetALL();
                StartCoroutine(oldCoroutine);
            }
            else
            {
                // The first press has no earlier timer to stop.
                oldCoroutine = timeToResetALL();
                StartCoroutine(oldCoroutine);
            }
            // Restarting on each press means speed comes back only after the last press in a
            // burst.
            if (oldAttackCoroutine != null)
            {
                StopCoroutine(oldAttackCoroutine);
                oldAttackCoroutine = onAttack();
                StartCoroutine(oldAttackCoroutine);
            }
            else
            {
                oldAttackCoroutine = onAttack();
                StartCoroutine(oldAttackCoroutine);
            }
        }
    }

    /// <summary>
    /// Clears isAttack after a weapon-dependent delay, then restores speed 0.1 s later; light
    /// totals 0.26 s.
    /// </summary>
    IEnumerator onAttack()
    {
        // Medium waits 0.21 + 0.1 = 0.31 s in all and heavy 0.28 + 0.1 = 0.38 s. An ATTACK_TYPE
        // outside 1 to 3 skips this wait.
        switch (ATTACK_TYPE)
        {
            case 1:
                yield return new WaitForSeconds(0.16f);
                break;
            case 2:
                yield return new WaitForSeconds(0.21f);
                break;
            case 3:
                yield return new WaitForSeconds(0.28f);
                break;
        }

        // Each press restarts this coroutine, so isAttack clears only after the delay that follows
        // the last press in a burst.
        player.isAttack = false;       
        yield return new WaitForSeconds(0.1f);
        // Sets maxSpeed even when the press came while airborne and speed was never lowered.
        player.myVelocity = player.maxSpeed;
    }
    /// <summary>
    /// n 1 to 3 advances to the next strike and n 4 wraps to 0; any other n leaves isStop set.
    /// </summary>
    IEnumerator timeToResetAttack(int n,  float time, float time_R_toIdle)
    {
        // The strike's own time comes first. Each case then waits time_R_toIdle before it frees
        // the next press.
        yield return new WaitForSeconds(time);
        switch (n)
        {
            case 1:
                yield return new WaitForSeconds(time_R_toIdle);
                // IDLE is read here, so a weapon change during a strike ends that strike in the
                // new weapon's idle.
                player.anim.Play(IDLE);
                incrementalCombo += 1;
                isStop = false;
                break;
            case 2:
                yield return new WaitForSeconds(time_R_toIdle);
                player.anim.Play(IDLE);
                incrementalCombo += 1;
                isStop = false;
                break;
            case 3:
                yield return new WaitForSeconds(time_R_toIdle);
                player.anim.Play(IDLE);
                incrementalCombo += 1;
                isStop = false;
                break;
            case 4:
                yield return new WaitForSeconds(time_R_toIdle);
                player.anim.Play(IDLE);
                incrementalCombo = 0;
                isStop = false;
                break;
        }
    }

    /// <summary>
    /// Drops the combo to its first strike if no press arrives within timeReset seconds.
    /// </summary>
    IEnumerator timeToResetALL()
    {
        // The wait is built when the timer starts, so a new timeReset from changeWEAPON applies
        // from the next press.
        yield return new WaitForSeconds(timeReset);
        // Only the count is reset; isStop and any pending timeToResetAttack are left alone. A
        // strike still running when this fires will raise the zeroed count to 1 when it ends.
        incrementalCombo = 0;
    }

}
