/*
 * Editor-created asset holding runner, event, transition-sequence, boost and revive tuning values.
 * Most values are private serialized fields exposed through read-only properties, so other code
 * can read them but not assign them. A few fields, such as the event timings and the in-between
 * sector count, are public and writable by any code holding the asset.
 */
using UnityEngine;

[CreateAssetMenu(menuName ="GameConfig")]
public class GameConfig : ScriptableObject
{
    /// <summary>
    /// The Header attribute placed here labels the Runner group in the Inspector, starting with the
    /// default health.
    /// </summary>
    [SerializeField]
    [Header("Runner")]
    private int defaultHealth = 10;
    [SerializeField] private float jumpForce = 20.0f;
    [SerializeField] private float initialSpeed = 5.0f;
    [SerializeField] private float maximumSpeed = 15.0f;
    [SerializeField] private float timeToMaximumSpeed = 10.0f;
    /// <summary>
    /// No curve is set in code, so SpeedCurve returns whatever is assigned on the asset in the
    /// Inspector.
    /// </summary>
    [SerializeField] private AnimationCurve speedCurve;
    /// <summary>
    /// Public, unlike the property-backed fields, so callers can change these directly; changes
    /// made to a ScriptableObject asset during editor play mode stay in the asset.
    /// </summary>
    public float minTimeBetweenEvents;
    public float maxTimeBetweenEvents;

    [Header("Event Settings")]
    public float eventSpeed;

    /// <summary>
    /// Star count bounds; nothing here keeps minStars at or below maxStars.
    /// </summary>
    [SerializeField] private int minStars;
    [SerializeField] private int maxStars;
    public int inbetweenKeySectorCount;

    [Header("Transition Sequence")]
    [SerializeField] private float speechBubbleDelay = 0.5f;
    [SerializeField] private float speechBubbleDuration = 0.5f;
    [SerializeField] private float insetDelay = 0.5f;
    [SerializeField] private float insetDuration = 1.5f;
    [SerializeField] private float keyIconsDelay;

    [Header("Boosts")]
    [SerializeField] private float speedBoostMultiplier = 2.0f;
    [SerializeField] private float speedBoostDuration = 3.0f;
    [SerializeField] private float invulDurationAfterSpeedBoost = 3.0f;
    /// <summary>
    /// The Range attribute limits the Inspector slider to values from 0 through 1.
    /// </summary>
    [SerializeField] [Range(0.0f, 1.0f)] private float speedTimerFactorAtEndOfBoost = 0.5f;
    [SerializeField] private float slowDownDurationAtEndOfBoost = 2.0f;
    [SerializeField] private int healthBoostModifier = 2;

    [Header("Others")]
    [SerializeField] private float pointsPerSecond = 100f;
    [SerializeField] private int reviveCost = 1;
    [SerializeField] private int reviveCostIncrement = 1;
    [SerializeField] private float invulTimeOnRevive = 3.0f;

    public int DefaultHealth { get => defaultHealth; }
    public float JumpForce { get => jumpForce; }
    public float InitialSpeed { get => initialSpeed; }
    public float MaximumSpeed { get => maximumSpeed; }
    public float TimeToMaximumSpeed { get => timeToMaximumSpeed; }
    public AnimationCurve SpeedCurve { get => speedCurve; }
    public int MinStars { get => minStars; }
    public int MaxStars { get => maxStars; }
    public float SpeechBubbleDelay { get => speechBubbleDelay; }
    public float SpeechBubbleDuration { get => speechBubbleDuration; }
    public float InsetDelay { get => insetDelay; }
    public float InsetDuration { get => insetDuration; }
    public float KeyIconsDelay { get => keyIconsDelay; }
    /// <summary>
    /// Exposes speedBoostMultiplier under a different name, so callers reading SpeedBoostModifier
    /// get the multiplier, 2.0 by default.
    /// </summary>
    public float SpeedBoostModifier { get => speedBoostMultiplier; }
    public float SpeedBoostDuration { get => speedBoostDuration; }
    public float InvulDurationAfterSpeedBoost { get => invulDurationAfterSpeedBoost; }
    public float SpeedTimerFactorAtEndOfSpeedBoost { get => speedTimerFactorAtEndOfBoost; }
    public float SlowDownDurationAtEndOfBoost { get => slowDownDurationAtEndOfBoost; }
    public int HealthBoostModifier { get => healthBoostModifier; }
    public float PointsPerSecond { get => pointsPerSecond; }
    public int ReviveCost { get => reviveCost; }
    public int ReviveCostIncrement { get => reviveCostIncrement; }
    public float InvulTimeOnRevive { get => invulTimeOnRevive; }
}
