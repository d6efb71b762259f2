/*
 * Action that shows a DoozyUI element by name through UIManager, optionally without animation, and
 * ends at once.
 */
using UnityEngine;
using UnityEngine.Events;
using ParadoxNotion.Design;
using NodeCanvas.Framework;
using DoozyUI;

namespace Lantevia.Games
{
    [Category("DoozyUI")]
    public class ShowUIElement : ActionTask {
        public BBParameter<string> elementName;
        public BBParameter<bool> instantAction;
        /// <summary>
        /// Label shown for this task in the graph editor.
        /// </summary>
        protected override string info{ get { return "Show UI Element " + elementName + string.Empty; } }

        protected override void OnExecute() {
            UIManager.ShowUiElement(elementName.value, instantAction.value);
            EndAction();
        }

    }
}
