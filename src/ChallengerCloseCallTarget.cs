using UnityEngine;

/// <summary>
/// The target of the close-call challenge; the on-screen marker (TargetFollower) follows the one
/// in the level.
/// </summary>
public class ChallengerCloseCallTarget : MonoBehaviour
{
    public static ChallengerCloseCallTarget instance;

    void Awake()
    {
        instance = this;
    }
}
