/*
 * Drives an intro sequence. It triggers its own animator and the Cardo animator, moves the
 * best-score display out of view, and plays sounds through MasterAudio. Each of its public methods
 * performs one step. The footstep, jump, land and slide buses are muted when speed lines show.
 * They are unmuted when the lines fade, unless a persisted setting says the mixer is muted.
 */
using DarkTonic.MasterAudio;
using UnityEngine;
using Spine.Unity;

public class IntroElementBehavior : MonoBehaviour {
    public Animator ownAnimator;
    public Animator subAnimator;
    public GameObject bestScore;
    public LevelManagerCustom lmc;

    public Animator cardoAnimator;
    // Use this for initialization
    void Start () {
        
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void MoveGameElementsToPlace() {
        lmc.MoveGameElementsToPlace();
    }

     public void HideBestScore() {

        // Moves the display 1000 units left in local space instead of deactivating it. Each call
        // shifts it another 1000.
        bestScore.transform.localPosition = 
        new Vector3(
            bestScore.transform.localPosition.x - 1000, 
            bestScore.transform.localPosition.y,
            bestScore.transform.localPosition.z
        );
    }

    public void OnShowSpeedLines() {
        MuteBuses();
    }

    public void StartCardoRun() {
        cardoAnimator.SetTrigger("Run");
    }

    public void OnSpeedLinesFaded() {
        // Unmutes when there is no persisted mute value or when it is false. A persisted value of
        // true keeps the buses muted after the intro.
        if (!DarkTonic.MasterAudio.PersistentAudioSettings.MixerMuted.HasValue) {
            UnmuteBuses();
        } else if (!DarkTonic.MasterAudio.PersistentAudioSettings.MixerMuted.Value) {
            UnmuteBuses();
        }
    }

    public void IntroAnimationDone() {
			this.gameObject.SetActive(false);
    }

    public void PlayAnimation() {
        // The object is activated before the Play trigger is set, and the sub-animator's local y
        // is set to a fixed value first.
        this.gameObject.SetActive(true);
        subAnimator.gameObject.transform.localPosition = new Vector3(
            subAnimator.gameObject.transform.localPosition.x,
            -0.971f,
            subAnimator.gameObject.transform.localPosition.z
        );
        ownAnimator.SetTrigger("Play");
    }

    public void PlaySound(string sfxName) {
        MasterAudio.PlaySoundAndForget(sfxName);
    }

    private void MuteBuses() {
        MasterAudio.MuteBus("Footstep");
        MasterAudio.MuteBus("Footstep2");
        MasterAudio.MuteBus("Jump");
        MasterAudio.MuteBus("Land");
        MasterAudio.MuteBus("Slide");
    }

    private void UnmuteBuses() {
        MasterAudio.UnmuteBus("Footstep", true);
        MasterAudio.UnmuteBus("Footstep2", true);
        MasterAudio.UnmuteBus("Jump", true);
        MasterAudio.UnmuteBus("Land", true);
        MasterAudio.UnmuteBus("Slide", true);
    }
}
