using MoreMountains.InfiniteRunnerEngine;
using MoreMountains.Tools;
using System.Collections;
using UnityEngine;

public class PaperVFXManager : MonoBehaviour
{
    public ParticleSystem myParticleSystem;

    public float min;
    public float max;

    private bool hasStarted = false;

    private void OnEnable()
    {
        SubscribeToEvents();
    }

    /// <summary>
    /// Ends the particle loop, so Update starts it again once the object is enabled in play.
    /// </summary>
    private void OnDisable()
    {
        hasStarted = false;
        StopAllCoroutines();
        UnsubscribeFromEvents();
    }

    private void OnDestroy()
    {
        UnsubscribeFromEvents();
    }

    /// <summary>
    /// Playback speed is updated every frame, even before the particle loop starts.
    /// </summary>
    private void Update()
    {
        UpdateVFXSpeedBasedOnLevelSpeed();

        if (hasStarted)
            return;

        // The particle loop starts once per enable, on the first frame the game is in progress.
        if (MoreMountains.InfiniteRunnerEngine.GameManager.Instance.Status == MoreMountains.InfiniteRunnerEngine.GameManager.GameStatus.GameInProgress)
        {
            hasStarted = true;
            StartCoroutine(PlayParticlesAfterTime(min, max));
        }

    }

    public void PlayParticleSystem()
    {
        myParticleSystem.Play();
    }

    public void StopParticleSystem()
    {
        myParticleSystem.Stop();
    }

    private void UpdateVFXSpeedBasedOnLevelSpeed()
    {
        var levelSpeed = Singleton<MoreMountains.InfiniteRunnerEngine.LevelManager>.Instance.Speed;

        if (levelSpeed <= 1)  //if ever speed is 0, just make it 1 because 0 will make the particle system die and cant be called upon again
        {
            levelSpeed = 1;
        }

        // A level speed of 7.5 plays at normal rate. A speed of 15 plays at twice the rate, and
        // any speed of 1 or less plays at about 0.13 times.
        myParticleSystem.playbackSpeed = (levelSpeed / 7.5f);
    }

    /// <summary>
    /// Plays the particles, then waits a random min-to-max delay in scaled time. It repeats for as
    /// long as hasStarted is true.
    /// </summary>
    private IEnumerator PlayParticlesAfterTime(float min, float max)
    {
        while (hasStarted)
        {
            float timeDelay = Random.Range(min, max);
            PlayParticleSystem();
            yield return new WaitForSeconds(timeDelay);


        }
    }

    private void SubscribeToEvents()
    {
    }

    private void UnsubscribeFromEvents()
    {
    }
}
