/*
 * PlayMaker action that logs the given screen name as an analytics view and finishes immediately.
 */
using Dusk;
using HutongGames.PlayMaker;
using UnityEngine;
using DoozyUI;

[ActionCategory("ShockUI")]
public class AnalyticsTrackScreen : FsmStateAction {

	[RequiredField]
	public FsmString screenName;

	public override void Reset()
	{
	}
		
	public override void OnEnter()
	{
		Singleton<AnalyticsClass>.Instance.SendView(screenName.Value);
		Finish();
	}
}
