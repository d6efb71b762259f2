/*
 * Shows a numeric string on the sibling TextMeshPro label, and replaces values above maxValue with
 * a "maxValue+" string built once in Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class CurrencyCapper : MonoBehaviour {

	//private
	TextMeshProUGUI currencyLabel;
	[SerializeField] int maxValue;
	string cappedValue;

	// Use this for initialization
	void Awake () {
		currencyLabel = GetComponent<TextMeshProUGUI>();
		cappedValue = maxValue.ToString()+"+";
	}

	public void UpdateText(string txt) {
		int number = int.Parse(txt);

		// With maxValue 99, "150" shows "99+", while "99" is shown unchanged.
		if (number > maxValue){
			currencyLabel.text = cappedValue;
		} else {
			currencyLabel.text = txt;
		}
	}
}
