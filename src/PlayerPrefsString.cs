/*
 * Holds a public static key string for the fullscreen setting.
 */
using UnityEngine;
class PlayerPrefsString
{
    public static string SCREEN_FULLSCREEN = "screen_fullscreen";
}
