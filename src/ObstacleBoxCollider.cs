/*
 * Prepares an obstacle when it is enabled by turning its collider back on and resetting its
 * animator. It also fades an attached Spine skeleton's alpha from 1 to 0. SpineFade starts the
 * fade, Update advances it over 0.4 seconds except while the GameManager is Paused, and SpineReset
 * restores full alpha and stops it.
 */
using MoreMountains.InfiniteRunnerEngine;
using UnityEngine;

public class ObstacleBoxCollider : MonoBehaviour
{
    public Collider2D myCollider;
    public Animator ownAnimator;

    public Spine.Unity.SkeletonAnimator spineAnimator;
    private bool isSpineFading = false;
    private float spineFadeTimer = 0f;
    private float spineFadeDuration = .4f;

    private void Update() {
        // The fade uses scaled deltaTime and also freezes while the game status is Paused.
        if (isSpineFading && MoreMountains.InfiniteRunnerEngine.GameManager.Instance.Status != MoreMountains.InfiniteRunnerEngine.GameManager.GameStatus.Paused)
        {
            spineFadeTimer += Time.deltaTime;
            // At a timer of 0.1, alpha is 1 - 0.1 / 0.4 = 0.75. The clamp turns the overshoot on
            // the last frame, for example at 0.41, into 0.
            float newAlpha = 1f - (spineFadeTimer / spineFadeDuration);
            float clampedAlpha = Mathf.Clamp(newAlpha, 0f, 1f);

            var skel = spineAnimator.skeleton;
            skel.a = clampedAlpha;

            // The fade stops and the timer clears, leaving alpha at 0 until SpineReset sets it
            // back to 1.
            if (spineFadeTimer >= spineFadeDuration)
            {
                isSpineFading = false;
                spineFadeTimer = 0f;
            }
        }
    }

    private void OnEnable() {
        // Ensures the collider is active on every enable, whatever state it was left in.
        myCollider.enabled = true;

        if (ownAnimator != null)
        {
            ownAnimator.SetTrigger("reset");
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name == "ObstacleCollision" && MoreMountains.InfiniteRunnerEngine.GameManager.Instance.Status == MoreMountains.InfiniteRunnerEngine.GameManager.GameStatus.SpeedBoosting && transform.parent != null)
        {
        }
    }

    /// <summary>
    /// Does nothing without a spineAnimator. Restarting mid-fade resets the timer, so alpha jumps
    /// back toward 1 on the next update.
    /// </summary>
    public void SpineFade()
    {
        if (spineAnimator != null)
        {
            isSpineFading = true;
            spineFadeTimer = 0f;
        }
    }

    public void SpineReset()
    {
        if (spineAnimator != null)
        {
            var skel = spineAnimator.skeleton;
            skel.a = 1f;
            spineFadeTimer = 0f;
            isSpineFading = false;
        }
    }
}
