/*
 * Keeps progress counters for named goals, saves each counter in PlayerPrefs and reports reached
 * achievements through PlayServicesClass. On enable, a coroutine waits 0.06 seconds and then calls
 * ManualInit, which runs Init on every goal. Init loads the saved counter, or rebuilds the
 * "costumes" counter from the equippable item list, and logs achievements whose targets are
 * already met. Callers then pass a goal id to UpdateValue, which adds to the counter, or to
 * UpdateValueDirect, which sets it relative to the value loaded at Init. Both save the counter and
 * recheck the goal's mappings.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MoreMountains.Tools;

public class AchievementsTracker : MoreMountains.Tools.Singleton<AchievementsTracker>
{
    public Goals[] allGoals;
    
    private void OnEnable()
    {
        // The coroutine starts on every enable, so disabling and re-enabling the tracker runs
        // initialisation again.
        StartCoroutine("WaitThenManualInit");
    }

    private IEnumerator WaitThenManualInit()
    {
        // Goal setup, which reads InventoryMaintainer and PlayServicesClass, runs after this short
        // wait rather than inside OnEnable.
        yield return new WaitForSeconds(0.06f);
        ManualInit();
    }

    /// <summary>
    /// Public so initialisation can also be forced directly. Each call reloads every goal and may
    /// log already-met achievements again.
    /// </summary>
    public void ManualInit()
    {
        for (int i = 0; i < allGoals.Length; i++)
        {
            allGoals[i].Init();
        }
    }

    /// <summary>
    /// Finds the first goal whose name equals id. An unknown id only logs a warning and changes
    /// nothing. For example, with initValue 10, value 3 stores 13.
    /// </summary>
    public void UpdateValueDirect(string id, int value)
    {
        Goals goal = null;
        for (int i = 0; i < allGoals.Length; i++)
        {
            if (allGoals[i].name == id)
            {
                goal = allGoals[i];
                break;
            }
        }

        if (goal != null)
        {
            goal.UpdateValueDirect(value);
        }
        else
        {
            Debug.LogWarning("AchievementsTracker: No goal of id \"" + id + "\" found.");
        }
    }

    /// <summary>
    /// Same lookup as UpdateValueDirect, but the value is a delta. For example, a counter of 5 with
    /// value 2 becomes and saves 7.
    /// </summary>
    public void UpdateValue(string id, int value)
    {
        Goals goal = null;
        for(int i = 0; i < allGoals.Length; i++)
        {
            if(allGoals[i].name == id)
            {
                goal = allGoals[i];
                break;
            }
        }

        if (goal != null)
        {
            goal.UpdateValue(value);
        }
        else
        {
            Debug.LogWarning("AchievementsTracker: No goal of id \"" + id + "\" found.");
        }

    }
}


[Serializable]
public class Goals
{
    public string name;
    /// <summary>
    /// PlayerPrefs key that this goal's counter is read from and written to.
    /// </summary>
    public string prefsMapping;
    public int currentValue;
    /// <summary>
    /// Counter loaded by Init from a saved key. It is the base that UpdateValueDirect adds to, and
    /// only the saved-key branch of Init sets it.
    /// </summary>
    public int initValue;

    public Goals_Item_AchvKey_Mapping[] mapping;
    

    public void UpdateValue(int newValue)
    {
        currentValue += newValue;
        PlayerPrefs.SetInt(prefsMapping, currentValue);

        CheckIfAchievementUnlocked();
    }

    /// <summary>
    /// Replaces rather than accumulates: two calls with 3 both leave initValue + 3, not initValue +
    /// 6.
    /// </summary>
    public void UpdateValueDirect(int newValue)
    {
        currentValue = initValue + newValue;
        PlayerPrefs.SetInt(prefsMapping, currentValue);

        CheckIfAchievementUnlocked();
    }

    public void Init()
    {
        // The costumes counter is recomputed on each Init as the number of equippable items, and
        // this branch does not write it to PlayerPrefs.
        if(name == "costumes")
        {
            currentValue = 0;
            foreach (string id in InventoryMaintainer.Instance.equippableItems)
            {
                foreach (Goals_Item_AchvKey_Mapping map in mapping)
                {          
                    // A negative target marks an item mapping, met when the item whose id equals
                    // getId is in the equippable list.
                    if(map.target < 0 && id == map.getId)
                    {
                        map.achievementReceived = true;
                        Singleton<PlayServicesClass>.Instance.LogAchievement(map.achievementKey);
                    }
                }
                // Counts every equippable item, so 4 items give a counter of 4.
                currentValue += 1;
            }

            foreach (Goals_Item_AchvKey_Mapping map in mapping)
            {
                // Count mappings come after the full count. With target 3 and 4 items, the mapping
                // is marked and logged.
                if (map.target > -1 && currentValue >= map.target)
                {
                    map.achievementReceived = true;
                    Singleton<PlayServicesClass>.Instance.LogAchievement(map.achievementKey);
                }
            }
            
        }
        else if (PlayerPrefs.HasKey(prefsMapping))
        {
            // Both fields start from the saved value, so a later UpdateValueDirect offsets from
            // what was stored.
            currentValue = PlayerPrefs.GetInt(prefsMapping);
            initValue = PlayerPrefs.GetInt(prefsMapping);

            foreach (Goals_Item_AchvKey_Mapping map in mapping)
            {
                if (map.target > -1 && currentValue >= map.target)
                {
                    map.achievementReceived = true;
                    Singleton<PlayServicesClass>.Instance.LogAchievement(map.achievementKey);
                }
            }
        }
        else
        {
            // With no saved key, the counter starts at 0 and the key is created, so the next Init
            // takes the saved-key branch.
            currentValue = 0;
            PlayerPrefs.SetInt(prefsMapping, 0);
        }
    }

    /// <summary>
    /// A count mapping fires once, guarded by achievementReceived. For costumes, mappings with a
    /// getId are checked against the equippable list on every call.
    /// </summary>
    private void CheckIfAchievementUnlocked()
    {
        for (int i = 0; i < mapping.Length; i++)
        {
            if (mapping[i].target > -1 && !mapping[i].achievementReceived && currentValue >= mapping[i].target)
            {
                mapping[i].achievementReceived = true;
                Singleton<PlayServicesClass>.Instance.LogAchievement(mapping[i].achievementKey);

            }
            // This item check is not gated by achievementReceived, so it logs again on every call
            // while the item is present.
            if(name == "costumes" && !string.IsNullOrEmpty(mapping[i].getId))
            {
                foreach (string id in InventoryMaintainer.Instance.equippableItems)
                {
                    if (id == mapping[i].getId)
                    {
                        Debug.Log("got achievement for " + mapping[i].getId);
                        mapping[i].achievementReceived = true;
                        Singleton<PlayServicesClass>.Instance.LogAchievement(mapping[i].achievementKey);
                    }
                }

                
            }
        }
    }
}

[Serializable]
public class Goals_Item_AchvKey_Mapping
{
    /// <summary>
    /// A value above -1 is a count threshold. Init's costume loop treats a negative value as an
    /// item mapping keyed by getId.
    /// </summary>
    public int target;
    public string getId;
    public string achievementKey;
    /// <summary>
    /// Runtime flag only; it is not written to PlayerPrefs and is set again by each Init.
    /// </summary>
    public bool achievementReceived;
}
