// Stand-in for the NGUI UI kit: the root of a UI hierarchy (nothing is scaled here). Not NGUI's code.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
}
