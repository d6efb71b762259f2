/*
 * Drives the runner's character: jumps with a limited count and cooldown, timed slides that shrink
 * the obstacle collider, fast falls, and switching between on-foot and bike states. Button events
 * from the input manager arrive through the overridden Up and Down start, ongoing and end methods,
 * which set the _jumping, _sliding, _rapidFalling and canSlide flags and change the rigidbody
 * velocity. Update recomputes grounding, refills the jump count on landing and ends slides whose
 * time has run out. UpdateAllMecanimAnimators then copies these flags and the game status to each
 * active animator and to the dust and motor particles, and hit and death messages trigger
 * animations while the component is enabled.
 */
using System.Collections;
using System.Collections.Generic;
using com.ootii.Messages;
using DG.Tweening;
using DarkTonic.MasterAudio;
using HedgehogTeam.EasyTouch;
using MoreMountains.InfiniteRunnerEngine;
using MoreMountains.Tools;
using NaughtyAttributes;
using UniRx;
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public class JumperCustom : MoreMountains.InfiniteRunnerEngine.PlayableCharacter {
    public enum BikeState {
        OnFoot,
        OnBike
    }
    
    /// <summary>
    /// Minimum seconds between jumps; Jump applies it only once a jump of the current sequence has
    /// been used.
    /// </summary>
    public float CooldownBetweenJumps;

    public bool JumpsAllowedWhenGroundedOnly;

    /// <summary>
    /// Read from gameConfig on each use, so gameConfig must be assigned before the first jump.
    /// </summary>
    public float JumpForce {
        get { return gameConfig.JumpForce; }
    }

    public int NumberOfJumpsAllowed = 2;
    /// <summary>
    /// Upward speed removed per second by JumpSlow after release; at 50 and 60 frames per second
    /// each frame removes about 0.83.
    /// </summary>
    public float JumpReleaseSpeed = 50f;
    /// <summary>
    /// Seconds a slide lasts before Update ends it, unless DownEnd ends it sooner.
    /// </summary>
    public float slideDuration = 1.5f;

    /// <summary>
    /// Refilled to NumberOfJumpsAllowed by Update while grounded and decremented by Jump; at 0 no
    /// jump starts.
    /// </summary>
    public int _numberOfJumpsLeft;
    protected bool _jumping;
    protected float _lastJumpTime;
    private float _lastSlideTime;
    private bool _rapidFalling;
    private bool _sliding;

    /// <summary>
    /// Lets DownOngoing start a slide while down is held: set by DownStart once a fast fall is
    /// under way and by DownEnd, cleared when a jump or slide begins.
    /// </summary>
    private bool canSlide;

    public bool IsGrounded {
        get { return _grounded; }
    }
    
    public BikeState currentBikeState;
    /// <summary>
    /// Last frame's bike state, compared so the OnBike and OnFoot triggers and the motorcycle
    /// collider change only on the frame the state changes; it starts as OnFoot, the enum's first
    /// value, so starting on foot fires no trigger.
    /// </summary>
    BikeState previousBikeState;

    public bool IsSliding {
        get { return _sliding; }
    }

    public bool IsBiking {
        get { return currentBikeState == BikeState.OnBike; }
    }

    /// <summary>
    /// Its Y scale is halved during a slide and reset to 1 otherwise.
    /// </summary>
    public GameObject obsColliderPivot;

    public Animator[] _animators;
    public SkeletonAnimator ownSkeleton;
    public GameConfig gameConfig;

    public bool isInvulnerable;
    private Sequence blinkSequence;

    public enum ButtonState { None, Down, Held, Up }
    public ButtonState JumpButton { get; private set; }
    public ButtonState SlideButton { get; private set; }

    public GameObject landingDustParticle;
    public ParticleSystem runningDustParticle;
    public ParticleSystem slidingDustParticle;
    public GameObject itemGetParticle;

    public ParticleSystem motorParticle;
    private Vector3 motorParticleOrigPos;
    public GameObject motorcycleCollider;

    /// <summary>
    /// Vertical speed set at once by RapidFalling; negative because downward is negative Y.
    /// </summary>
    public float maxDownVelocity = -9.8f;

    void OnEnable() {
        MessageDispatcher.AddListener("CharacterHit", WasHit);
        MessageDispatcher.AddListener("CharacterDeath", OnDeath);
    }

    void OnDisable() {
        MessageDispatcher.RemoveListener("CharacterHit", WasHit);
        MessageDispatcher.RemoveListener("CharacterDeath", OnDeath);
    }

    void OnDestroy() {
        MessageDispatcher.RemoveListener("CharacterHit", WasHit);
        MessageDispatcher.RemoveListener("CharacterDeath", OnDeath);
    }

    public void SetEquippedSkin() {
        // Uses the equipmentId of the first equipped entry as the Spine skin, so the equipped list
        // needs at least one entry.
        ownSkeleton.Skeleton.SetSkin(InventoryMaintainer.Instance.currentEquipped[0].equipmentId);
    }
    
    public void DoBlinkAnimation(float duration) {
        DoBlinkAnimation(duration, null);
    }

    /// <summary>
    /// Each loop flips the renderer and waits 1/16 s, and the loop count is floor(duration × 16),
    /// so a duration of 1.5 gives 24 flips over 1.5 s. OnComplete turns the renderer back on, as an
    /// odd count would leave it hidden, then runs the callback if one is given.
    /// </summary>
    public void DoBlinkAnimation(float duration, System.Action callback) {
        blinkSequence = DOTween.Sequence();
        var render = GetComponent<Renderer>();
        var refreshRate = 16f;
        var interval = 1 / refreshRate;
        blinkSequence.AppendCallback(() => {
            render.enabled = !render.enabled;
        }).AppendInterval(interval).SetLoops(Mathf.FloorToInt(duration * refreshRate)).OnComplete(() => {
            render.enabled = true;
            
            if(callback != null)
                callback();
        });
    }
    
    /// <summary>
    /// Setting both times to now means the cooldown and the 0.02 s refill gap in Update start from
    /// load.
    /// </summary>
    protected override void Start()
    {
        _lastJumpTime = Time.time;
        _lastSlideTime = Time.time;
        _sliding = false;
        _rapidFalling = false;
        
        motorParticleOrigPos = motorParticle.transform.position;
    }

    void WasHit(IMessage msg) {
        foreach (var a in _animators) {
            if (a != null && a.gameObject.activeSelf) {
                // Integer Random.Range excludes its upper bound, so HitInt is 1 or 2.
                MMAnimator.UpdateAnimatorInteger(a, "HitInt", Random.Range(1, 3));
                MMAnimator.UpdateAnimatorTrigger(a, "Hit");
            }
        }
    }

    void OnDeath(IMessage msg) {
        foreach (var a in _animators) {
            if (a != null && a.gameObject.activeSelf) {
                MMAnimator.UpdateAnimatorTrigger(a, "Death");
            }
        }
    }
    
    /// <summary>
    /// Waits 0.07 s, then spawns landing dust at the character's position at that moment and plays
    /// the land sound.
    /// </summary>
    IEnumerator LandParticlesCoroutine() {
        yield return new WaitForSeconds(0.07f);
        
        Instantiate(landingDustParticle).transform.position = gameObject.transform.position;
        MasterAudio.PlaySoundAndForget("SFX_Land");
    }

    protected override void Update()
    {
        // Grounding is read before ComputeDistanceToTheGround refreshes it, so the pair of checks
        // finds the one frame on which the character lands.
        var wasAirborneLastFrame = false;

        if (!_grounded) {
            wasAirborneLastFrame = true;
        }
        
        ComputeDistanceToTheGround();

        if (wasAirborneLastFrame && _grounded) {
            StartCoroutine("LandParticlesCoroutine");
        }
        
        UpdateAnimator();
        ResetPosition();
        CheckDeathConditions();

        // check if we're grounded and if not, how many jumps we have left
        if (_grounded)
        {
            _jumping=false;
            _rapidFalling = false;
            // The 0.02 s gap keeps a jump started this frame, while the ground check still reports
            // contact, from getting its count refilled at once.
            if (Time.time - _lastJumpTime > 0.02f)
            {
                _numberOfJumpsLeft = NumberOfJumpsAllowed;
            }
        }

        // Scale and dust are reapplied each frame of a slide; a slide started at t = 10 with a
        // duration of 1.5 ends on the first frame past t = 11.5.
        if (_sliding) {
            SetObsColliderPivotYScale(0.5f);
            slidingDustParticle.Play();
            if ((Time.time - _lastSlideTime) > slideDuration) {
                SetObsColliderPivotYScale(1f);
                _sliding = false;
                slidingDustParticle.Stop();
            }
        }
        else {
            SetObsColliderPivotYScale(1f);
            slidingDustParticle.Stop();
        }
    }

    public void SetObsColliderPivotYScale(float y) {
        obsColliderPivot.transform.localScale = new Vector3(1, y, 1);
    }

    /// <summary>
    /// At the end of each frame we pass the current values of the various flags to the animators to reflect the character's state
    /// </summary>
    protected override void UpdateAllMecanimAnimators() {
        // SpeedBoosting puts the character on the bike and any other status but Paused puts it on
        // foot; while Paused the last state is kept.
        if (GameManager.Instance != null && GameManager.Instance.Status != GameManager.GameStatus.Paused) {
            if (GameManager.Instance.Status == GameManager.GameStatus.SpeedBoosting) {
                currentBikeState = BikeState.OnBike;
            }
            else {
                currentBikeState = BikeState.OnFoot;
            }
        }

        foreach (var a in _animators) {
            if (a.gameObject.activeSelf) {
                MMAnimator.UpdateAnimatorBool(a, "Grounded", _grounded);
                // Jumping and Falling come from the sign of vertical speed rather than from the
                // _jumping flag, so at exactly zero both are false.
                MMAnimator.UpdateAnimatorBool(a, "Jumping", _rigidbodyInterface.Velocity.y > 0f);
                MMAnimator.UpdateAnimatorBool(a, "Sliding", _sliding);
                MMAnimator.UpdateAnimatorFloat(a, "VerticalSpeed", _rigidbodyInterface.Velocity.y);
                if (LevelManager.Instance != null) {
                    MMAnimator.UpdateAnimatorFloat(a, "LevelSpeed",
                        LevelManager.Instance.Speed);
                }

                MMAnimator.UpdateAnimatorBool(a, "isOnBike", currentBikeState == BikeState.OnBike);
                MMAnimator.UpdateAnimatorBool(a, "Falling", _rigidbodyInterface.Velocity.y < 0);
                if (GameManager.Instance != null)
                    MMAnimator.UpdateAnimatorBool(a, "isDead",
                        GameManager.Instance.CurrentLives <= 0);

                if (currentBikeState != previousBikeState) {
                    if (currentBikeState == BikeState.OnBike) {
                        MMAnimator.UpdateAnimatorTrigger(a, "OnBike");
                        motorcycleCollider.SetActive(true);
                    }
                    else if (currentBikeState == BikeState.OnFoot) {
                        MMAnimator.UpdateAnimatorTrigger(a, "OnFoot");
                        motorcycleCollider.SetActive(false);
                    }
                    else {
                        Debug.LogError("Unrecognized bike state!");
                    }
                }
            }
        }

        // Stored after the loop, so each animator sees the same change on the same frame.
        previousBikeState = currentBikeState;

        //run dust logic
        if (LevelManager.Instance != null && currentBikeState == BikeState.OnFoot && _grounded && !_sliding &&
            LevelManager.Instance.Speed > 0) {
            runningDustParticle.Play();
            motorParticle.Stop();
        }
        else {
            runningDustParticle.Stop();
            if (currentBikeState == BikeState.OnBike) {
                motorParticle.Play();
            }
            else {
                motorParticle.Stop();
            }
        }
    }

    /// <summary>
    /// Called when the character hits the jump button
    /// </summary>
    public override void MainActionStart() {
    }

    /// <summary>
    /// Causes the character to jump
    /// </summary>
    public virtual void Jump()
    {
        // A jump is refused when it needs ground and there is none, when no jumps are left, or
        // during the cooldown after a used jump: with 2 jumps allowed and a cooldown of 0.3, a
        // first jump goes through and a second one 0.2 s later is refused.
        foreach (var a in _animators) {
            if (a.gameObject.activeSelf) {
                MMAnimator.UpdateAnimatorInteger(a, "JumpInt", Random.Range(1, 3));
            }
        }

        // if we've setup the character to jump only when grounded, and if it's not grounded, we do nothing and exit
        if (JumpsAllowedWhenGroundedOnly && (!_grounded))
            { return; }

		// if the character has no jumps left, we do nothing and exit
		if (_numberOfJumpsLeft == 0)
		{ return; }
		
		// if the cooldown doesn't allow for a new jump yet, we do nothing and exit
		if ((Time.time - _lastJumpTime < CooldownBetweenJumps) && (_numberOfJumpsLeft != NumberOfJumpsAllowed))
		{ return; }
	
		// if we're here, the jump can probably be started

		_jumping = true;
		_sliding = false;
		_rapidFalling = false;
        canSlide = false;

		// we store the time of the jump start (for cooldown and double jumps)
		_lastJumpTime = Time.time;
		
		// we decrease the number of jumps left
		_numberOfJumpsLeft--;
		

		// A falling character's velocity is zeroed on all axes before the force is added, so a
		// mid-air jump is not weakened by the fall; while rising, the force adds to the current
		// upward speed.
		if (_rigidbodyInterface.Velocity.y < 0)
		{
			_rigidbodyInterface.Velocity = Vector3.zero;
		}

		// we apply the jump force to the character's rigidbody
		_rigidbodyInterface.AddForce(Vector3.up * JumpForce);
	
		_lastJumpTime = Time.time;

		// Reuses the landing dust prefab as a take-off effect at the jump point.
		Instantiate(landingDustParticle).transform.position = gameObject.transform.position;
    }

    /// <summary>
    /// Called when the jump button is released
    /// </summary>
    public override void MainActionEnd()
    {
            // Starts the same JumpSlow coroutine as UpEnd.
            StartCoroutine(JumpSlow());
    }

    public override void UpStart() {
        Debug.Log("start jump");
        Jump();
    }
    
    public override void UpOngoing() { }

    /// <summary>
    /// Causes the character to slow down in mid-air.
    /// </summary>
    public override void UpEnd()
    {
        // Unity cannot start a coroutine on an inactive GameObject, hence the check.
        if (gameObject.activeSelf)
            StartCoroutine(JumpSlow());
    }

    /// <summary>
    /// Only the first call of a fall acts; the flag is cleared on landing and by Jump and Slide.
    /// Replacing the Y velocity turns a rising character downward at once.
    /// </summary>
    public void RapidFalling() {
        if (_rapidFalling) { return;
        }
		
        _jumping = false;
        _sliding = false;
        _rapidFalling = true;

        _rigidbodyInterface.Velocity = new Vector3(_rigidbodyInterface.Velocity.x, maxDownVelocity, _rigidbodyInterface.Velocity.z);
    }

    public void Slide() {
        foreach (var a in _animators) {
            if (a.gameObject.activeSelf) {
                MMAnimator.UpdateAnimatorInteger(a, "SlideInt", Random.Range(1, 3));
            }
        }
        // A slide in progress is not restarted, so repeated calls don't extend it past
        // slideDuration.
        if (_sliding) {
            return;
        }
				
        _jumping = false;
        _sliding = true;
        _rapidFalling = false;
        canSlide = false;
        SetObsColliderPivotYScale(0.5f);

        // Start time for the slideDuration check in Update.
        _lastSlideTime = Time.time;
    }

    /// <summary>
    /// Determines what happens when the player presses the down button
    /// </summary>
    public override void DownStart()
    {
        //make character slide if grounded
        if (_grounded) {
            // A grounded press slides; an airborne press starts a fast fall and arms canSlide, so
            // with the button still held DownOngoing starts a slide on the frame of landing.
            Slide();
        }
        else { //if not grounded
            RapidFalling();
        }

        if (_rapidFalling) {
            canSlide = true;
        }
    }

    public override void DownOngoing() {
        //if not grounded, do nothing
        if (!_grounded) {
            return;
        }

        // canSlide is cleared when a slide starts, so holding the button doesn't call Slide each
        // frame.
        if (canSlide) {
            Slide();
        }
    }

    public override void DownEnd() {
        //if not sliding, do nothing
        if (!_sliding) {
            return;
        }

        // Releasing down ends the slide early; on the next frame Update resets the collider scale
        // and stops the dust.
        _sliding = false;
        canSlide = true;
    }

    /// <summary>
    /// Coroutine used to "slow down" the jump
    /// </summary>
    public virtual IEnumerator JumpSlow()
    {
        // Each frame removes JumpReleaseSpeed × deltaTime from upward speed until it is no longer
        // positive; from 10 at 50 per second this takes about 0.2 s, and if already falling the
        // loop ends at once.
        while(_rigidbodyInterface.Velocity.y>0)
        {
            Vector3 newGravity = Vector3.up * (_rigidbodyInterface.Velocity.y - (JumpReleaseSpeed * Time.deltaTime));
            _rigidbodyInterface.Velocity = new Vector3(_rigidbodyInterface.Velocity.x, newGravity.y, _rigidbodyInterface.Velocity.z);	
            // Waits one frame.
            yield return 0;
        }		
    }

    /// <summary>
    /// Checks if the character should be dead and acts on it.
    /// </summary>
    protected override void CheckDeathConditions()
    {
        // The level manager decides from the character's bounds whether it dies and kills it.
        if (LevelManager.Instance != null)
            if (LevelManager.Instance.CheckDeathCondition(GetPlayableCharacterBounds()))
                LevelManager.Instance.KillCharacter(this);
    }
    
    protected override bool DetermineIfGroudedConditionsAreMet() {
        // A distance of -1 returns not grounded; without this check it would pass the tolerance
        // test below, being smaller than any non-negative tolerance.
        if (DistanceToTheGround == -1) {
            return false;
        }

        if (DistanceToTheGround <= _groundDistanceTolerance) {
            return true;
        }

        return false;
    }
}
