/*
 * Trigger handler that routes collisions by the other collider's tag. Enemies cause a death
 * through LevelManagerCustom and may spawn a hit effect. Applause and sound markers fire their
 * triggers, and transition markers start a level transition. Key items are collected and their
 * duplicates replaced or despawned. Event targets add a rescue, stars, coins and achievement
 * progress, and mystery boxes are consumed. The LevelManagerCustom is looked up once and reused;
 * pooled objects come from the "KeyItemSpawner" and "VFXSpawner" pools.
 */
using PathologicalGames;
using DarkTonic.CoreGameKit;
using MoreMountains.InfiniteRunnerEngine;
using MoreMountains.Tools;
using UnityEngine;
using DarkTonic.MasterAudio;

public class ObstacleCollider : MonoBehaviour
{
    public JumperCustom jumperScr;

    /// <summary>
    /// Level manager used by every branch of OnTriggerEnter2D; found on the first enable and kept
    /// afterwards.
    /// </summary>
    private LevelManagerCustom lmc;

    private void OnEnable() {
        if (lmc == null) {
            lmc = FindObjectOfType<LevelManagerCustom>();
        }
    }
    /// <summary>
    /// Reports the item to EventTracker and removes its UI entry by id. Other active copies with
    /// the same id are then replaced or despawned, an effect and sound play, and the item returns
    /// to its pool.
    /// </summary>
    private void HandleKeyItem(Collider2D other)
    {
        var collectedItem = other.GetComponent<EventKeyItem>();
        Singleton<EventTracker>.Instance.RetrievedItem(collectedItem);
        Singleton<GameUIManager>.Instance.RemoveKeyItem(collectedItem.id);

        // Active duplicates sharing the collected id are handled so the same objective is not
        // shown twice.
        var allKeyItems = FindObjectsOfType<EventKeyItem>();

        foreach (var keyItem in allKeyItems)
        {
            if (keyItem.gameObject.activeSelf && collectedItem != keyItem && collectedItem.id == keyItem.id)
            {
                // When key items are still left to collect, each duplicate is swapped for a random
                // remaining one spawned by prefab name. With 3 left, the index is 0 to 2.
                if (Singleton<EventTracker>.Instance.keyItemsToCollect.Count > 0)
                {
                    var rand = Random.Range(0, Singleton<EventTracker>.Instance.keyItemsToCollect.Count);
                    var replacementKeyItem = PathologicalGames.PoolManager.Pools["KeyItemSpawner"].Spawn(Singleton<EventTracker>.Instance.keyItemsToCollect[rand].name);
                    keyItem.Replace(replacementKeyItem.gameObject);
                }
                else
                {
                    var rend = keyItem.gameObject.GetComponent<Renderer>();
                    // With nothing left to collect, only duplicates off screen are despawned;
                    // visible ones stay in place.
                    if (!rend.isVisible)
                    {
                        PoolManager.Pools["KeyItemSpawner"].Despawn(keyItem.transform);
                    }
                }
            }
        }

        // The pickup effect is taken from the VFX pool and placed where the item was.
        var fx = PoolManager.Pools["VFXSpawner"].Spawn(jumperScr.itemGetParticle.name);
        fx.position = other.transform.position;
         MasterAudio.PlaySoundAndForget("SFX_ObjectiveComplete", 1, 1, 0);

        // Only pool-owned items are despawned; an item the pool does not list as spawned is left
        // as it is.
        if (PoolManager.Pools["KeyItemSpawner"].IsSpawned(other.transform))
            PoolManager.Pools["KeyItemSpawner"].Despawn(other.transform);
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        // Key items are also handled on stay, and each pass runs the full collection path for that
        // collider.
        if (other.tag == "KeyItem")
        {
            HandleKeyItem(other);
        }
    }

    private void OnTriggerEnter2D(Collider2D other)

    {
        // These tag checks are separate ifs, so each branch depends only on the other collider's
        // tag.
        if (other.tag == "Enemy")
        {
            // The death call comes before the invulnerability check; the hit effect appears only
            // when the player is not invulnerable.
            lmc.CharacterDeath(LevelManagerCustom.DeathType.ENEMY);

            if (!Singleton<MoreMountains.InfiniteRunnerEngine.GameManager>.Instance.IsPlayerInvulnerable)
            {
                // Instantiated rather than pooled, one unit above this object.
                Instantiate(lmc.hitFX).transform.position = new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y + 1, this.gameObject.transform.position.z);
            }
            // Disabling the enemy's collider stops it from triggering another death.
            other.enabled = false;
        }

        if (other.tag == "Applause")
        {
            other.gameObject.GetComponent<ApplauseTrigger>().Trigger();
        }

        if (other.tag == "Sound")
        {
            other.gameObject.GetComponent<PlaySoundTrigger>().Trigger();
        }

        if (other.tag == "Transition")
        {
            lmc.DoTransition();
        }

        if (other.tag == "KeyItem")
        {
            HandleKeyItem(other);
           
        }

        // The target is notified and deactivated, and the level manager's active-event flag is
        // cleared.
        if (other.tag == "EventTarget")
        {
            other.gameObject.GetComponent<EventGroupTrigger>().PlayerEntered();
            other.gameObject.SetActive(false);
            lmc.hasActiveEvent = false;

            // Adds one to the "Rescued" world variable and one to the "citizens" goal.
            InGameWorldVariable rescuedCitizens = WorldVariableTracker.GetWorldVariable("Rescued");
            rescuedCitizens.CurrentIntValue++;

            Singleton<AchievementsTracker>.Instance.UpdateValue("citizens", 1);

            InGameWorldVariable coinsEarned = WorldVariableTracker.GetWorldVariable("Coins_Earned");
            // Random.Range with ints excludes MaxStars: with MinStars 1 and MaxStars 4, stars is 1
            // to 3. Equal bounds return MinStars.
            int stars = Random.Range(Singleton<MoreMountains.InfiniteRunnerEngine.GameManager>.Instance.gameConfig.MinStars, Singleton<MoreMountains.InfiniteRunnerEngine.GameManager>.Instance.gameConfig.MaxStars);
            coinsEarned.SetIntValueIfAllowed(coinsEarned.CurrentIntValue + stars);
            // Displays the coin variable's value after the call, whether or not
            // SetIntValueIfAllowed applied the addition.
            Singleton<GameUIManager>.Instance.starsText.text = (coinsEarned.CurrentIntValue) + string.Empty;

            Singleton<AchievementsTracker>.Instance.UpdateValue("stars", stars);

        }

        if (other.tag == "MysteryBox")
        {


            // The box is hidden before the level manager, sound and effect react. Then the
            // "MysteryBox" world counter goes up and the level manager's box counter is reset.
            other.gameObject.SetActive(false);
            lmc.GetMysteryBox();
            MasterAudio.PlaySoundAndForget("SFX_MysteryBox", 1, 1, 0);


            var fx = PoolManager.Pools["VFXSpawner"].Spawn(lmc.mysteryBoxFX.name);
            fx.position = other.gameObject.transform.position;


            InGameWorldVariable mysteryBoxCounter = WorldVariableTracker.GetWorldVariable("MysteryBox");
            mysteryBoxCounter.CurrentIntValue++;
            lmc.ResetMysteryBoxCounter();

        }
    }
}
