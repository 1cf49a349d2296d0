// Stand-in for the Unity engine (UnityEngine.Events, UnityEngine.UI): namespaces the scripts import but use nothing
// from (the game's screens are NGUI). Not Unity's code.
namespace UnityEngine.Events
{
    // The scripts import this namespace but use nothing from it.
    internal static class NamespaceAnchor { }
}

namespace UnityEngine.UI
{
    // The scripts import this namespace but use nothing from it (their screens are NGUI).
    internal static class NamespaceAnchor { }
}
