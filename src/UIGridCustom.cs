using UnityEngine;

/// <summary>
/// The shop's list: its rows stacked top to bottom in hierarchy order, each taking the height of
/// its own widget (a separator is lower than a product), or cellHeight when the row has none.
/// </summary>
public class UIGridCustom : UIGrid {

	public override void Reposition() {
		float y = 0f;
		for (int i = 0; i < transform.childCount; i++) {
			Transform t = transform.GetChild(i);
			if (hideInactive && !t.gameObject.activeSelf) continue;
			t.localPosition = new Vector3(0f, -y, t.localPosition.z);
			UIWidget widget;
			y += t.TryGetComponent<UIWidget>(out widget) ? widget.height : cellHeight;
		}
	}
}
