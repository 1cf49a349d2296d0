using UnityEngine;

/// <summary>
/// An object the replay records: each tick it gives a frame of its state, and in replay it is set
/// back from the first frame (InitReplay) and then from each frame in turn (SetReplayFrame). The
/// base records and sets the transform.
/// </summary>
public class ReplayObject : MonoBehaviour
{
	protected virtual void Start()
	{
	}

	public virtual ObjectFrame RecordReplayFrame()
	{
		ObjectFrame frame = new ObjectFrame();
		frame.Position = transform.position;
		frame.EulerAngles = transform.eulerAngles;
		return frame;
	}

	public virtual void InitReplay(ObjectFrame Frame)
	{
		SetReplayFrame(Frame);
	}

	public virtual void SetReplayFrame(ObjectFrame Frame)
	{
		transform.position = Frame.Position;
		transform.eulerAngles = Frame.EulerAngles;
	}
}
