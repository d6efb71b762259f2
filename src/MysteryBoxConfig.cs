/*
 * Editor-created asset holding mystery box spawn timing and chance settings.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "MysteryBoxConfig")]
public class MysteryBoxConfig : ScriptableObject
{
    public int gamesBeforeNextSpawn;
    public float gameTimeBeforeSpawn = 1.0f;
    public int chanceForSpawn = 20;
}
