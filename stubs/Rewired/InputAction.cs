// Stand-in for the Rewired input library: actions and their key bindings (element maps). Not Rewired's code.
using UnityEngine;

namespace Rewired
{
    public enum Pole { Positive, Negative }
    public enum ModifierKey { None, Control, Alt, Shift, Command }

    public class InputAction
    {
        public readonly int id;
        public readonly string name;
        public InputAction(int id, string name) { this.id = id; this.name = name; }
    }

    public class ActionElementMap
    {
        public readonly int actionId;
        public readonly KeyCode keyCode;
        public readonly Pole axisContribution;
        public readonly ModifierKey modifierKey1, modifierKey2, modifierKey3;   // no key here needs a modifier
        public ActionElementMap(int actionId, KeyCode keyCode, Pole axisContribution)
        { this.actionId = actionId; this.keyCode = keyCode; this.axisContribution = axisContribution; }
    }
}
