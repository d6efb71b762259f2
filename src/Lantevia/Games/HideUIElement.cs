/*
 * Action that hides a DoozyUI element by name through UIManager, passing the instant and disable
 * flags, and ends at once.
 */
using UnityEngine;
using UnityEngine.Events;
using ParadoxNotion.Design;
using NodeCanvas.Framework;
using DoozyUI;

namespace Lantevia.Games
{
    [Category("DoozyUI")]
    public class HideUIElement : ActionTask {
        public BBParameter<string> elementName;
        public BBParameter<bool> instantAction;
        /// <summary>
        /// Defaults to true, so the element is also disabled unless this is set otherwise.
        /// </summary>
        public BBParameter<bool> shouldDisable = new BBParameter<bool>(true);
        /// <summary>
        /// Label shown for this task in the graph editor.
        /// </summary>
        protected override string info{ get { return "Hide UI Element \"" + elementName + "\""; } }

        protected override void OnExecute() {
            UIManager.HideUiElement(elementName.value, instantAction.value, shouldDisable.value);
            EndAction();
        }

    }
}
