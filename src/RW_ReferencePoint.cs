using UnityEngine;

/// <summary>
/// A named point of the world tied to a runway's ILS, moving with it.
/// </summary>
public class RW_ReferencePoint : MonoBehaviour
{
	/// <summary>
	/// A point named so at the ILS of the airport's runway (reverse for the opposite direction);
	/// null when the airport has no such ILS in the scene.
	/// </summary>
	public static Transform CreateLinkedToILS(string ident, bool reverse, string name)
	{
		int order = reverse ? 1 : 0;
		foreach (RW_ILS ils in RW_ILS.AllILSs)
		{
			if (ils.runwayIdent == ident && ils.runwayOrder == order)
			{
				GameObject point = new GameObject(name);
				point.transform.SetParent(ils.transform, false);
				point.AddComponent<RW_ReferencePoint>();
				return point.transform;
			}
		}
		Debug.LogError("RW_ReferencePoint: no ILS for " + ident);
		return null;
	}
}
