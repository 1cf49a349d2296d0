// Stand-in for the Rewired input library: the entry point (players, action table, keyboard map). Not Rewired's code.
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
                actions.Add(new InputAction(0, "Horizontal"));
                actions.Add(new InputAction(1, "Vertical"));
                actions.Add(new InputAction(2, "Confirm"));
                actions.Add(new InputAction(6, "MenuHorizontal"));
                actions.Add(new InputAction(11, "Triggers"));
            }
            public InputAction GetAction(int actionId) => actions.Find(a => a.id == actionId);
            public InputAction GetAction(string actionName) => actions.Find(a => a.name == actionName);
        }

        // The keyboard map: keys that press an action (an axis takes +1 or -1 from them).
        internal static readonly ActionElementMap[] keyboardMaps =
        {
            new ActionElementMap(0, KeyCode.RightArrow, Pole.Positive),
            new ActionElementMap(0, KeyCode.LeftArrow, Pole.Negative),
            new ActionElementMap(1, KeyCode.UpArrow, Pole.Positive),
            new ActionElementMap(1, KeyCode.DownArrow, Pole.Negative),
            new ActionElementMap(2, KeyCode.Return, Pole.Positive),
        };
    }
}
