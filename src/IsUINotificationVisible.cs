/*
 * Condition that reads the assigned DoozyUI notification's container visibility on every check,
 * keeping no state of its own.
 */
using UnityEngine;
using UnityEngine.Events;
using ParadoxNotion.Design;
using NodeCanvas.Framework;
using DoozyUI;

[Category("DoozyUI")]
public class IsUINotificationVisible : ConditionTask {
    public BBParameter<UINotification> uiNotification;

    protected override bool OnCheck() {
        return uiNotification.value.notificationContainer.isVisible;
    }
}
