// Stand-in for the Rewired input library: a player (actions read by name or id, its controllers and maps). Not Rewired's code.
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
    public class Player
    {
        public readonly ControllerHelper controllers = new ControllerHelper();

        internal Player() { }

        public bool GetButton(string actionName) => GetButton(Id(actionName));
        public float GetAxis(string actionName) => GetAxis(Id(actionName));

        // An action also answers to the host's input axis of its name (`axis NAME VALUE`), as a gamepad would feed it.
        public bool GetButton(int actionId) => AnyKey(actionId, Input.GetKey) || Named(actionId, Input.GetButton);
        public bool GetButtonDown(int actionId) => AnyKey(actionId, Input.GetKeyDown) || Named(actionId, Input.GetButtonDown);
        public bool GetButtonUp(int actionId) => AnyKey(actionId, Input.GetKeyUp) || Named(actionId, Input.GetButtonUp);
        public float GetAxis(int actionId)
        {
            float v = 0f;
            string name = ReInput.mapping.GetAction(actionId)?.name;
            // Input.GetButton(name) holds only while the host's axis of that name is non-zero, so keys are not counted twice.
            if (name != null && Input.GetButton(name)) v += Input.GetAxis(name);
            foreach (ActionElementMap m in ReInput.keyboardMaps)
                if (m.actionId == actionId && Input.GetKey(m.keyCode)) v += m.axisContribution == Pole.Positive ? 1f : -1f;
            return Mathf.Clamp(v, -1f, 1f);
        }

        private static int Id(string actionName) => ReInput.mapping.GetAction(actionName)?.id ?? -1;
        private static bool Named(int actionId, System.Func<string, bool> test)
        {
            string name = ReInput.mapping.GetAction(actionId)?.name;
            return name != null && test(name);
        }
        private static bool AnyKey(int actionId, System.Func<KeyCode, bool> test)
        {
            foreach (ActionElementMap m in ReInput.keyboardMaps)
                if (m.actionId == actionId && test(m.keyCode)) return true;
            return false;
        }

        public class ControllerHelper
        {
            // No gamepad is attached here.
            public IList<Joystick> Joysticks { get; } = new List<Joystick>().AsReadOnly();
            public readonly MapHelper maps = new MapHelper();
        }

        public class MapHelper
        {
            // Only the keyboard has maps here; other controllers have none.
            public IEnumerable<ActionElementMap> ButtonMapsWithAction(ControllerType controllerType, string actionName, bool skipDisabledMaps)
                => ButtonMapsWithAction(controllerType, Id(actionName), skipDisabledMaps);
            public IEnumerable<ActionElementMap> ButtonMapsWithAction(ControllerType controllerType, int actionId, bool skipDisabledMaps)
            {
                if (controllerType != ControllerType.Keyboard) yield break;
                foreach (ActionElementMap m in ReInput.keyboardMaps)
                    if (m.actionId == actionId) yield return m;
            }
        }
    }
}
