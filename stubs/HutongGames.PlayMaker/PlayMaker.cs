// Stand-in for PlayMaker (HutongGames.PlayMaker, and PlayMakerFSM in the global namespace): state
// actions, their variables and an FSM that only holds its active state's name. No FSM runtime:
// the host sets states and enters actions itself.
using System;
using UnityEngine;

namespace HutongGames.PlayMaker
{
    /// <summary>An action of a state. The host enters the state with Enter(); Finish() marks it done.</summary>
    public abstract class FsmStateAction
    {
        public bool Finished { get; private set; }

        public void Enter()
        {
            Finished = false;
            OnEnter();
        }

        public virtual void Reset() { }
        public virtual void OnEnter() { }
        public void Finish() { Finished = true; }
    }

    public class FsmString
    {
        public string Value;
        public static implicit operator FsmString(string value) { return new FsmString { Value = value }; }
    }

    public class FsmInt
    {
        public int Value;
        public static implicit operator FsmInt(int value) { return new FsmInt { Value = value }; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ActionCategoryAttribute : Attribute
    {
        public ActionCategoryAttribute(string category) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RequiredFieldAttribute : Attribute { }
}

/// <summary>A PlayMaker state machine on a GameObject: SetState makes the named state active.</summary>
public class PlayMakerFSM : MonoBehaviour
{
    public string ActiveStateName { get; private set; }

    public void SetState(string stateName) { ActiveStateName = stateName; }
}
