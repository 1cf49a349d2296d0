using System;
using UnityEngine;

public class TargetFollower : MonoBehaviour
{
	public Transform target;

	public UIRoot uiroot;

	public UICamera uicamera;

	public Camera mainCamera;

	private Rect screenEdgeRect;

	private void Start()
	{
		this.screenEdgeRect = new Rect(0f, 0f, 1f, 1f);
	}

	private void Update()
	{
		if (this.target == null)
		{
			this.target = ChallengerCloseCallTarget.instance.transform;
			return;
		}
		Vector3 vector = this.mainCamera.WorldToViewportPoint(this.target.position);
		// Behind the camera or outside the viewport, the marker is pinned to the viewport edge
		// along its direction.
		if (!(vector.z > 0f) || !this.screenEdgeRect.Contains(vector))
		{
			Vector2 vector2 = new Vector2(vector.x - 0.5f, vector.y - 0.5f);
			float num;
			if (vector.z > 0f)
			{
				// Adding instead of subtracting this near quarter turn reverses the direction for
				// targets behind the camera.
				num = Mathf.Atan2(vector2.x, vector2.y) - 1.5705f;
			}
			else
			{
				num = Mathf.Atan2(vector2.x, vector2.y) + 1.5705f;
			}
			float num2 = Mathf.Cos(num);
			float num3 = Mathf.Sin(num);
			float num4 = -0.5f / num2;
			float num5 = 0.5f / num2;
			float num6 = -0.5f / num3;
			float num7 = 0.5f / num3;
			// Keeps the smallest positive ray length from centre to a border, so the marker sits
			// on the nearest edge.
			float num8 = Mathf.Max(0f, num4);
			num8 = Mathf.Max(num8, num5);
			num8 = Mathf.Max(num8, num6);
			num8 = Mathf.Max(num8, num7);
			if (num4 > 0f)
			{
				num8 = Mathf.Min(num8, num4);
			}
			if (num5 > 0f)
			{
				num8 = Mathf.Min(num8, num5);
			}
			if (num6 > 0f)
			{
				num8 = Mathf.Min(num8, num6);
			}
			if (num7 > 0f)
			{
				num8 = Mathf.Min(num8, num7);
			}
			vector = new Vector3(0.5f + num8 * num2, 0.5f - num8 * num3, 0f);
		}
		this.mainCamera = Level.ActiveLevel.getActiveCamera().GetComponent<Camera>();
		vector = new Vector3(this.mainCamera.rect.xMin + vector.x * this.mainCamera.rect.width, this.mainCamera.rect.yMin + vector.y * this.mainCamera.rect.height, 0f);
		base.transform.position = this.uicamera.GetComponent<Camera>().ViewportToWorldPoint(vector);
	}
}
