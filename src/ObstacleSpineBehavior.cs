/*
 * Gives a Spine obstacle a random skin from obstacleSpineSkinNames. Start fetches the skeleton
 * from the SkeletonAnimator and picks the first skin. Every later enable picks a new one.
 */
using MoreMountains.InfiniteRunnerEngine;
using Spine;
using Spine.Unity;
using UnityEngine;

public class ObstacleSpineBehavior : MonoBehaviour
{
    public string[] obstacleSpineSkinNames;
    public Skeleton skeleton; 


    public void UpdateSkin(string[] skinNames)
    {
        // Random.Range with ints excludes the length, so 3 names give an index of 0 to 2.
        int randomSkinIndex = Random.Range(0, obstacleSpineSkinNames.Length);

        skeleton.SetSkin(obstacleSpineSkinNames[randomSkinIndex]);

    }

    private void Start()
    {
        skeleton = GetComponent<SkeletonAnimator>().skeleton;

        UpdateSkin(obstacleSpineSkinNames);
    }

    void OnEnable()
    {
          // On the first enable OnEnable runs before Start, so the skeleton is still unset and
          // Start makes the first pick.
          if (skeleton != null) 
            UpdateSkin(obstacleSpineSkinNames);
    }
}
