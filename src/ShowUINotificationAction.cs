/*
 * Shows a DoozyUI notification from a prefab through UIManager, saves the returned notification to
 * a blackboard parameter, and finishes at once.
 */
using UnityEngine;
using ParadoxNotion.Design;
using NodeCanvas.Framework;
using DoozyUI;

[Category("DoozyUI")]
public class ShowUINotificationAction : ActionTask
{
    public BBParameter<GameObject> prefab;
    public BBParameter<float> lifetime;
    public BBParameter<bool> addToNotificationQueue;

    public BBParameter<UINotification> saveTo;

    protected override void OnExecute()
    {
        saveTo.value = UIManager.ShowNotification(prefab.value, lifetime.value, addToNotificationQueue.value);
        // The task finishes right away and does not wait for the notification's lifetime to run
        // out.
        EndAction();
    }
}
