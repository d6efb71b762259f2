/*
 * Singleton that drives the DoozyUI screens and the key-item HUD. ShowKeyItems spawns one pooled
 * display per event item and maps each id to its display. RemoveKeyItem marks a display collected.
 * ClearKeyItems despawns them all. CheckTutorial picks between the tutorial, the loadout popup and
 * starting play.
 */
using System.Collections.Generic;
using System.Collections;
using DoozyUI;
using MoreMountains.Tools;
using PathologicalGames;
using UnityEngine.UI;
using UnityEngine;
using com.ootii.Messages;
using TMPro;

public class GameUIManager : Singleton<GameUIManager> {
    public SpawnPool uiSpawner;
    public GridLayoutGroup keyItemsGroup;
    public string keyItemsDisplay;
    public Dictionary<string, GameObject> keyItemDisplayMapping;
    public TextMeshProUGUI starsText;
    public string gameplayHudName;
    public GameObject mainMenuHudCheck;

    private LevelManagerCustom lmc;

    void OnEnable() {
        // Runs on every enable and shows MainMenu half a second later.
        StartCoroutine("MainMenuHudEnableCheck");
    }

    public void ShowKeyItems(EventKeyItem[] itemsList) {
        Debug.Log("show key items");
        // A fresh mapping replaces the old one, and displays spawned earlier stay under the group
        // until ClearKeyItems runs.
        keyItemDisplayMapping = new Dictionary<string, GameObject>();
        foreach (var keyItem in itemsList)
        {
            Transform item = uiSpawner.Spawn(keyItemsDisplay);
            item.parent = keyItemsGroup.transform;
            item.localScale = new Vector3(1, 1, 1);

            KeyItem component = item.GetComponent<KeyItem>();
            component.image.sprite = keyItem.icon;
            component.Uncollected();

            // Dictionary.Add throws on a repeated id, so each item in the list needs a distinct
            // id.
            keyItemDisplayMapping.Add(keyItem.id, item.gameObject); // track to destroy later
        }
    }

    public void RemoveKeyItem(string itemId)
    {
        Debug.Log("RemoveKeyItem " + keyItemDisplayMapping + "|" + itemId);
        if (keyItemDisplayMapping.ContainsKey(itemId)) {
            GameObject go = keyItemDisplayMapping[itemId];
            KeyItem component = go.GetComponent<KeyItem>();
            component.Collected();
            // Dropping the entry makes later calls for the same id do nothing, while the display
            // stays visible as collected.
            keyItemDisplayMapping.Remove(itemId);
        }
    }

    public void ShowGameplayHUD()
    {
        UIManager.ShowUiElement(gameplayHudName);
    }

    public void HideGameplayHUD()
    {
        UIManager.HideUiElement(gameplayHudName);
    }

    public void CheckTutorial()
    {
        // With the tutorial flag saved, the loadout popup or the game itself comes next; without
        // it, the Tutorial element is shown.
        if (PlayerPrefs.HasKey(ProbinsyanoConstants.HAS_SHOWN_TUTORIAL))
        {
            if (lmc == null)
            {
                lmc = FindObjectOfType<LevelManagerCustom>();
            }
            if (lmc.CanBuyBoosts())
            {
                UIManager.ShowUiElement("LoadoutPopup");
            }
            else
            {
                lmc.StartGame();
                lmc.HandleBoosts();
                ShowGameplayHUD();
            }
        }
        else 
        {
            UIManager.ShowUiElement("Tutorial");
        }
    }

    private IEnumerator MainMenuHudEnableCheck()
    {
        yield return new WaitForSeconds(0.5f);
        UIManager.ShowUiElement("MainMenu");
    }

    public void ClearKeyItems()
    {
        // Gathers displays from the group's children rather than the mapping, so displays already
        // marked collected are despawned too.
        KeyItem[] keyItems = keyItemsGroup.GetComponentsInChildren<KeyItem>();
        foreach(KeyItem go in keyItems)
        {
            uiSpawner.Despawn(go.transform);
        }
    }
}
