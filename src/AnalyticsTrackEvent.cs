/*
 * PlayMaker action, listed under "ShockUI", that sends one analytics event from FSM variables
 * through AnalyticsClass and finishes at once, so the state never waits on it.
 */
using Dusk;
using HutongGames.PlayMaker;
using UnityEngine;
using DoozyUI;

[ActionCategory("ShockUI")]
public class AnalyticsTrackEvent : FsmStateAction {

	[RequiredField]
	public FsmString eventCategory;

	public FsmString eventAction;
	public FsmString eventLabel;
	public FsmInt eventValue;

	public override void Reset()
	{
	}
		
	public override void OnEnter()
	{
		// The FsmInt value widens to long, which selects the four-argument SendEvent overload.
		Singleton<AnalyticsClass>.Instance.SendEvent(eventCategory.Value, eventAction.Value, eventLabel.Value, eventValue.Value);
		Finish();
	}
}
