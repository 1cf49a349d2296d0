// Stand-in for the Android Goodies plugin: which apps the device reports installed. Not the plugin's code.
using System.Collections.Generic;

namespace DeadMosquito.AndroidGoodies
{
    public static class AndroidUtils
    {
        // Stand-in only: the package ids reported installed (none unless a test or the host adds some).
        public static readonly HashSet<string> InstalledPackages = new HashSet<string>();

        public static bool IsPackageInstalled(string package) => package != null && InstalledPackages.Contains(package);
    }
}
