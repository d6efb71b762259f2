/*
 * Action that shows a named DoozyUI notification and counts down "3", "2", "1" in its TextMeshPro
 * message. It measures unscaled time, so the countdown keeps running when Time.timeScale is 0. It
 * succeeds after the time parameter, and OnStop hides the notification.
 */
using UnityEngine;
using UnityEngine.Events;
using ParadoxNotion.Design;
using NodeCanvas.Framework;
using DoozyUI;
using TMPro;

namespace Lantevia.Games
{
    public class ShowNotificationCountdown : ActionTask {
        public BBParameter<string> name;
        public BBParameter<float> time;

        protected override string info {
            get { return "Show Notification Countdown for " + time + " sec."; }
        }

        UINotification notification;
        float elapsedTime;
        TextMeshProUGUI tmPro;

        protected override void OnExecute()
        {
            notification = UIManager.ShowNotification(name.value, -1f);
            tmPro = notification.message.GetComponent<TextMeshProUGUI>();
            elapsedTime = 0;
        }

        protected override void OnUpdate()
        {
            elapsedTime += Time.unscaledDeltaTime;

            // EndAction does not return, so the label below is still updated on the ending frame.
            if (elapsedTime >= time.value)
                EndAction(true);

            // The labels assume a three-second countdown whatever time is. At 1.4 s the label
            // shows "2", and with time 5 it shows "1" from 2 s until 5 s.
            if (elapsedTime >= 2f)
                tmPro.text = "1";
            else if (elapsedTime >= 1f)
                tmPro.text = "2";
            else if (elapsedTime >= 0)
                tmPro.text = "3";
        }

        /// <summary>
        /// Runs whether the task finished or was interrupted. The null check covers a stop before
        /// OnExecute assigned the notification.
        /// </summary>
        protected override void OnStop()
        {
            if(notification == null)
                return;
            notification.HideNotification(true);
        }
    }
}
