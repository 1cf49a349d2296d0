// Stand-in for the Rewired input library: the entry point (players, action table) and the host's feed. Not Rewired's code.
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
    public static class ReInput
    {
        public static readonly PlayerHelper players = new PlayerHelper();
        public static readonly MappingHelper mapping = new MappingHelper();

        public class PlayerHelper
        {
            private readonly Dictionary<int, Player> list = new Dictionary<int, Player>();
            public Player GetPlayer(int playerId)
            {
                if (!list.TryGetValue(playerId, out Player p)) list[playerId] = p = new Player();
                return p;
            }
        }

        public class MappingHelper
        {
            internal readonly List<InputAction> actions = new List<InputAction>();
            internal MappingHelper()
            {
                // The actions the game reads: by name (the stick) and by id (the menu buttons, the triggers).
                actions.Add(new InputAction(0, "Horizontal", InputActionType.Axis));
                actions.Add(new InputAction(1, "Vertical", InputActionType.Axis));
                actions.Add(new InputAction(2, "Confirm", InputActionType.Button));
                actions.Add(new InputAction(6, "MenuHorizontal", InputActionType.Axis));
                actions.Add(new InputAction(11, "Triggers", InputActionType.Axis));
            }
            public InputAction GetAction(int actionId) => actions.Find(a => a.id == actionId);
            public InputAction GetAction(string actionName) => actions.Find(a => a.name == actionName);
            internal InputAction GetOrAdd(string actionName)
            {
                InputAction a = GetAction(actionName);
                if (a != null) return a;
                int id = 100;
                foreach (InputAction b in actions) id = Mathf.Max(id, b.id + 1);
                a = new InputAction(id, actionName, InputActionType.Button);
                actions.Add(a);
                return a;
            }
        }

        // What the host feeds, per action id; every player reads it.
        internal class State { public bool held; public int seenFrame = -1; public float axis; }
        internal static readonly Dictionary<int, State> states = new Dictionary<int, State>();

        // The keyboard map: keys that press an action (an axis takes +1 or -1 from them).
        private static readonly ActionElementMap[] defaultKeyboardMaps =
        {
            new ActionElementMap(0, KeyCode.RightArrow, Pole.Positive),
            new ActionElementMap(0, KeyCode.LeftArrow, Pole.Negative),
            new ActionElementMap(1, KeyCode.UpArrow, Pole.Positive),
            new ActionElementMap(1, KeyCode.DownArrow, Pole.Negative),
            new ActionElementMap(2, KeyCode.Return, Pole.Positive),
        };
        internal static readonly List<ActionElementMap> keyboardMaps = new List<ActionElementMap>(defaultKeyboardMaps);

        internal static State GetState(int actionId)
        {
            if (!states.TryGetValue(actionId, out State s)) states[actionId] = s = new State();
            return s;
        }

        // Stand-in only: presses or releases an action; Down/Up answer true during the next frame (Time.frameCount + 1).
        public static void SetButton(string action, bool down) => SetButton(mapping.GetOrAdd(action).id, down);
        public static void SetButton(int actionId, bool down)
        {
            State s = GetState(actionId);
            if (s.held == down) return;
            s.held = down;
            s.seenFrame = Time.frameCount + 1;
        }

        // Stand-in only: sets an axis (-1..1); it stays until set again.
        public static void SetAxis(string action, float value) => SetAxis(mapping.GetOrAdd(action).id, value);
        public static void SetAxis(int actionId, float value) => GetState(actionId).axis = Mathf.Clamp(value, -1f, 1f);

        // Stand-in only: forgets what was fed and the keys bound since, for a clean start (tests).
        public static void ResetInput()
        {
            states.Clear();
            keyboardMaps.Clear();
            keyboardMaps.AddRange(defaultKeyboardMaps);
        }
    }
}
