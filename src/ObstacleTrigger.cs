/*
 * Resizes its CircleCollider2D every frame from the LevelManager speed and sets an animator
 * trigger when a collider with TagToCompare enters.
 */
using MoreMountains.InfiniteRunnerEngine;
using MoreMountains.Tools;
using UnityEngine;

public class ObstacleTrigger : MonoBehaviour
{
    public Animator animator;
    public string TagToCompare;
    public string TriggerAnimName;

    [Header("Value multiplied to radius of collider based on LevelSpeed")]
    public float colliderOffSet;

    private bool triggered;
    CircleCollider2D collider;

    private void Start()
    {
        collider = GetComponent<CircleCollider2D>();
    }

    private void Update()
    {
        // For example, speed 10 and colliderOffSet 0.2 give a radius of 2, so the trigger area
        // grows as the level speeds up.
        collider.radius = Singleton<LevelManager>.Instance.Speed * colliderOffSet;
    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag(TagToCompare))
        {
            Debug.Log("ENTERED");
            // The trigger fires on every matching entry.
            animator.SetTrigger(TriggerAnimName);
            triggered = true;
        }
    }

}
