/*
 * Editor-created asset storing boost tuning values such as costs, durations and a gem-to-coin
 * rate.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "BoostConfig")]
public class BoostConfig : ScriptableObject
{
    public int heartsBoostValue = 3;
    public int heartsCost = 100;
    public float motorcycleDuration = 5.0f;
    public int motorcycleCost = 10;
    public int gemToCoinConversion = 5;
}
