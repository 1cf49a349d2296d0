// Stand-in for the Character Shadow package: the shadow component its helper looks up (no shadow is drawn). Not the package's code.
using UnityEngine;

public class CharacterShadow : MonoBehaviour
{
}
