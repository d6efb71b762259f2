/*
 * PlayMaker action exposing category, action, label and value fields whose OnEnter finishes
 * immediately without sending anything.
 */
using HutongGames.PlayMaker;
using UnityEngine;

public class PlaymakerTrackEvent : FsmStateAction {

    public FsmString categoryName;
    public FsmString actionName;
    public FsmString label;
    public FsmInt value;

    public override void OnEnter() {
        Finish();
    }
}
