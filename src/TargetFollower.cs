/*
 * Moves this UI object over a target's screen position. When the target is behind the camera or
 * off screen, it pins the object to the screen edge in the target's direction.
 */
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
			// When no target is set, it takes ChallengerCloseCallTarget's instance and waits until
			// the next frame to place the object.
			this.target = ChallengerCloseCallTarget.instance.transform;
			return;
		}
		Vector3 viewportPoint = this.mainCamera.WorldToViewportPoint(this.target.position);
		// A target counts as visible only when it is in front of the camera and its viewport point
		// lies inside 0..1 on both axes.
		if (!(viewportPoint.z > 0f) || !this.screenEdgeRect.Contains(viewportPoint))
		{
			Vector2 fromCentre = new Vector2(viewportPoint.x - 0.5f, viewportPoint.y - 0.5f);
			float angle;
			if (viewportPoint.z > 0f)
			{
				// The 1.5705 offset is subtracted in front of the camera and added behind it, so
				// the edge marker turns to the opposite side for targets behind.
				angle = Mathf.Atan2(fromCentre.x, fromCentre.y) - 1.5705f;
			}
			else
			{
				angle = Mathf.Atan2(fromCentre.x, fromCentre.y) + 1.5705f;
			}
			float cos = Mathf.Cos(angle);
			float sin = Mathf.Sin(angle);
			// These are the distances from the centre along the direction to each edge line;
			// negative values belong to edges that lie behind that direction.
			float toLeft = -0.5f / cos;
			float toRight = 0.5f / cos;
			float toTop = -0.5f / sin;
			float toBottom = 0.5f / sin;
			float edgeDistance = Mathf.Max(0f, toLeft);
			edgeDistance = Mathf.Max(edgeDistance, toRight);
			edgeDistance = Mathf.Max(edgeDistance, toTop);
			// The steps keep the smallest positive distance. With cos 0.6 and sin 0.8, the
			// distances are ±0.833 and ±0.625, so 0.625 is kept, giving the point (0.875, 0) on
			// the bottom edge.
			edgeDistance = Mathf.Max(edgeDistance, toBottom);
			if (toLeft > 0f)
			{
				edgeDistance = Mathf.Min(edgeDistance, toLeft);
			}
			if (toRight > 0f)
			{
				edgeDistance = Mathf.Min(edgeDistance, toRight);
			}
			if (toTop > 0f)
			{
				edgeDistance = Mathf.Min(edgeDistance, toTop);
			}
			if (toBottom > 0f)
			{
				edgeDistance = Mathf.Min(edgeDistance, toBottom);
			}
			viewportPoint = new Vector3(0.5f + edgeDistance * cos, 0.5f - edgeDistance * sin, 0f);
		}
		// The viewport point above used the camera from the previous frame. The camera is fetched
		// again here to map the point into its screen rect.
		this.mainCamera = Level.ActiveLevel.getActiveCamera().GetComponent<Camera>();
		viewportPoint = new Vector3(this.mainCamera.rect.xMin + viewportPoint.x * this.mainCamera.rect.width, this.mainCamera.rect.yMin + viewportPoint.y * this.mainCamera.rect.height, 0f);
		// The scaled point is turned into a world position through the UI camera.
		transform.position = this.uicamera.GetComponent<Camera>().ViewportToWorldPoint(viewportPoint);
	}
}
