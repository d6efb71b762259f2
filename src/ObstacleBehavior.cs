/*
 * Randomises an obstacle's look each time it is enabled. One random index picks the main sprite
 * and, when the second renderer exists and the second array is long enough, the matching second
 * sprite. Then the animator's "reset" trigger is set.
 */
using MoreMountains.InfiniteRunnerEngine;
using UnityEngine;

public class ObstacleBehavior : MonoBehaviour
{
    public Sprite[] obstacleSprites;
    public Sprite[] obstacleSprites2;
    public SpriteRenderer ownRenderer;
    public SpriteRenderer ownRenderer2;
    public Animator ownAnimator;

    private void Start()
    {
    }

    private void Update()
    {
    }

    void OnEnable()
    {
        // Random.Range with ints excludes the maximum, so with 4 sprites the index is 0 to 3.
        // obstacleSprites needs at least one entry.
        int randomSpriteIndex = Random.Range(0, obstacleSprites.Length);
        ownRenderer.sprite = obstacleSprites[randomSpriteIndex];
        // Reusing the same index keeps the two sprites paired. If the second array is shorter, the
        // second renderer keeps its previous sprite.
        if (ownRenderer2 != null && randomSpriteIndex < obstacleSprites2.Length)
        {
            ownRenderer2.sprite = obstacleSprites2[randomSpriteIndex];
        }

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
}
