/*
 * Runs a pre-game boost loadout. It loads coin and gem balances, then lets the player toggle a
 * coin-priced heart boost at index 0 of boostsGroup and a gem-priced motorcycle boost at index 1.
 * Until CommitPurchases runs, only the local balances and labels change. Balances are read from
 * the SIS database on every enable, and the commit writes them, together with the boost flags, to
 * Core GameKit world variables. When coins fall short but gems can cover the gap, a confirmation
 * dialog chooses between ConversionOkay and ConversionCancel.
 */
using DarkTonic.CoreGameKit;
using TMPro;
using UnityEngine;

public class LoadoutHandler : DoozyUI.Singleton<LoadoutHandler> {
    public TextMeshProUGUI coinText;
    int currentCoins;

    public TextMeshProUGUI gemText;
    int currentGems;

    public BoostConfig boostConfig;
    public SelectionGroup[] boostsGroup;

    /// <summary>
    /// Balances captured in LoadoutInit; deselecting a converted heart boost restores coins to this
    /// snapshot.
    /// </summary>
    private int preConversionCoinValue = 0;
    private int preConversionGemValue = 0;
    private bool didConvert;
    /// <summary>
    /// Gems spent by the last confirmed conversion, given back if the heart boost is deselected.
    /// </summary>
    private int gemsUsed = 0;

	// Use this for initialization
	void Start () {
	}

    void OnEnable() {
        LoadoutInit();
    }

    public void LoadoutInit() {
        currentCoins = SIS.DBManager.GetFunds("Coins");
        currentGems = SIS.DBManager.GetFunds("Gems");

        preConversionGemValue = currentGems;
        preConversionCoinValue = currentCoins;
        didConvert = false;
        foreach(SelectionGroup group in boostsGroup) {
            group.isSelected = false;
            foreach(GameObject checkMark in group.selectedObjects) {
                checkMark.SetActive(false);
            }
        }

        coinText.text = currentCoins + string.Empty;
        gemText.text = currentGems + string.Empty;

        // Replaces the literal placeholder "replace" with the cost. Once it is replaced, later
        // calls find no placeholder and leave the text as it is. boostsGroup needs at least two
        // entries.
        boostsGroup[0].boostCostText.text = boostsGroup[0].boostCostText.text.Replace("replace", boostConfig.heartsCost + string.Empty);
        boostsGroup[1].boostCostText.text = boostsGroup[1].boostCostText.text.Replace("replace", boostConfig.motorcycleCost + string.Empty);

        RefreshPriceColors();
    }

    private void ConversionOkay() {
        int deficit = (currentCoins - boostConfig.heartsCost);
        // With 30 coins, heartsCost 100 and gemToCoinConversion 25, the deficit is -70, and 70 /
        // 25 = 2.8 rounds up to 3 gems. Coins then become 30 + 75 - 100 = 5.
        int gemsNeeded = Mathf.CeilToInt(Mathf.Abs(deficit) / (boostConfig.gemToCoinConversion * 1.0f));
        gemsUsed = gemsNeeded;
        
        currentGems -= gemsNeeded;
        currentCoins += (gemsNeeded * boostConfig.gemToCoinConversion);
        
        currentCoins -= boostConfig.heartsCost;

        coinText.text = currentCoins + string.Empty;
        gemText.text = currentGems + string.Empty;

        didConvert = true;
    }

    /// <summary>
    /// Group whose selection waits on the confirmation dialog; it is set just before the dialog
    /// opens.
    /// </summary>
    SelectionGroup sgInAbeyance;
    private void ConversionCancel() {
        // Nothing was deducted when the dialog opened, so cancelling only clears the selection and
        // its check marks.
        sgInAbeyance.isSelected = false;
        foreach(GameObject checkMark in sgInAbeyance.selectedObjects) {
            checkMark.SetActive(sgInAbeyance.isSelected);
        }
    }

    public void SelectBoost(int selected) {
        SelectionGroup sgSelected = boostsGroup[selected];
        // Toggled first, so the branches below read the new state and switch it back off when the
        // purchase cannot go ahead.
        sgSelected.isSelected = !sgSelected.isSelected;

        if(selected == 0) {
            if(sgSelected.isSelected == false) {
                // A converted purchase is undone from the snapshot and gemsUsed; a plain coin
                // purchase gets its cost added back.
                if(didConvert) {
                    currentCoins = preConversionCoinValue;
                    currentGems += gemsUsed;
                    coinText.text = currentCoins + string.Empty;
                    gemText.text = currentGems + string.Empty;
                    didConvert = false;
                } else {
                    currentCoins += boostConfig.heartsCost;
                    coinText.text = currentCoins + string.Empty;
                }
            }
            else {
                // Total buying power with gems valued in coins: 30 coins and 4 gems at 25 per gem
                // gives 130.
                int usableCurrency = (currentCoins + (currentGems * boostConfig.gemToCoinConversion));
                if(currentCoins >= boostConfig.heartsCost) {
                    currentCoins -= boostConfig.heartsCost;
                    coinText.text = currentCoins + string.Empty;
                } else if (usableCurrency >= boostConfig.heartsCost) {
                    // The group stays selected, and its check marks show, while the dialog is
                    // open; the currency change waits for the OK callback.
                    sgInAbeyance = sgSelected;

                    int deficit = (currentCoins - boostConfig.heartsCost);
                    int gemsNeeded = Mathf.CeilToInt(Mathf.Abs(deficit) / (boostConfig.gemToCoinConversion * 1.0f));

                    // Button labels and callbacks pair by index: CANCEL runs ConversionCancel and
                    // OK runs ConversionOkay.
                    DoozyUI.UIManager.ShowNotification("Confirmation", -1f, false, string.Empty, "Not enough coins! Use " + gemsNeeded + " gem(s) to purchase?", null,
                        new string [] {
                            "CANCEL",
                            "OK"
                        }, new string [] {
                            "CANCEL",
                            "OK"
                        }, new UnityEngine.Events.UnityAction [] {
                            ConversionCancel,
                            ConversionOkay
                        }); 
                } else {
                    DoozyUI.UIManager.ShowNotification("InsufficientFundsSolo", -1f, false);
                    sgSelected.isSelected = false;
                }
            }
        }

        if(selected == 1) {
            if(sgSelected.isSelected == false) {
                // Deselecting refunds the motorcycle cost in gems; this boost never uses
                // conversion.
                currentGems += boostConfig.motorcycleCost;
                gemText.text = currentGems + string.Empty;
            }
            else {
                if(currentGems >= boostConfig.motorcycleCost) {
                    currentGems -= boostConfig.motorcycleCost;
                    gemText.text = currentGems + string.Empty;
                }
                else {
                    DoozyUI.UIManager.ShowNotification("InsufficientFundsSolo", -1f, false);
                    sgSelected.isSelected = false;
                }
            }
        }

        foreach(GameObject checkMark in sgSelected.selectedObjects) {
            checkMark.SetActive(sgSelected.isSelected);
        }

        RefreshPriceColors();
    }

    public void RefreshPriceColors() {
    }

    /// <summary>
    /// Coins and gems go through SetIntValueIfAllowed, while each boost flag is set directly on
    /// CurrentIntValue: 1 when selected and 0 otherwise.
    /// </summary>
    public void CommitPurchases() {

        InGameWorldVariable coins = WorldVariableTracker.GetWorldVariable("Coins");
        coins.SetIntValueIfAllowed(currentCoins);

        InGameWorldVariable gems = WorldVariableTracker.GetWorldVariable("Gems");
        gems.SetIntValueIfAllowed(currentGems);

        InGameWorldVariable heartBoost = WorldVariableTracker.GetWorldVariable("HeartBoost");
        if(boostsGroup[0].isSelected) {
            heartBoost.CurrentIntValue = 1;
        } else {
            heartBoost.CurrentIntValue = 0;
        }

        InGameWorldVariable motorcycleBoost = WorldVariableTracker.GetWorldVariable("MotorcycleBoost");
        if(boostsGroup[1].isSelected) {
            motorcycleBoost.CurrentIntValue = 1;
        } else {
            motorcycleBoost.CurrentIntValue = 0;
        }
    }
}

[System.Serializable]
public class SelectionGroup {
    public string name;
    public GameObject[] selectedObjects;
    public TextMeshProUGUI boostCostText;
    public bool isSelected;
    public bool isGem; //uses gems or coins, true for gem
}
