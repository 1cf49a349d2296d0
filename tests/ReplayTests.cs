/*
 * Flies chapter 3, mission 2 and replays it. The tests check that the replay retraces the recorded
 * positions, that the replay cameras switch between CHASE, FLYBY and TOWER while keeping the
 * aircraft centred, and that a scene net and every compared aircraft frame field come back as
 * recorded. CrashAndReplay is the shared setup: it keeps the live path frame by frame, so replayed
 * positions can be matched against it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class ReplayTests
{
    /// <summary>Mission 0302 flown into the ground (the README's crash), then Replay on the End view; gives the path flown.</summary>
    static List<Vector3> CrashAndReplay()
    {
        Aircraft a = Pilot.Fly(3, 2);
        var path = new List<Vector3>();
        Input.SetAxis("Vertical", 1f);
        // Vertical is held at 1 for at most 600 frames, stopping on the frame the aircraft reaches
        // ESPLOSO. Each live position is stored for the later comparison.
        for (int f = 0; f < 600 && a.Stato != eAereoState.ESPLOSO; f++) { EngineLoop.Frame(); path.Add(a.transform.position); }
        Input.SetAxis("Vertical", 0f);
        // The axis is released and five frames let the End view appear before Replay is pressed.
        EngineLoop.Run(5);
        Menu.View<MenuViewEnd>().Replay();
        return path;
    }

    /// <summary>
    /// Returns the degrees between the camera's forward direction and the direction to the
    /// aircraft; 0 means the aircraft is dead centre.
    /// </summary>
    static float Aim(Level level) =>
        Vector3.Angle(level.MainCamera.transform.forward, level.ActiveAircraft.transform.position - level.MainCamera.transform.position);

    [Fact]
    public void ReplayPlaysTheFlightBackWithItsEngineNoiseWhileTheCamerasTakeTurnsAndZoom()
    {
        List<Vector3> path = CrashAndReplay();
        Level_Replay level = Pilot.Level;
        Aircraft a = level.ActiveAircraft;
        MenuViewReplay replay = Menu.View<MenuViewReplay>();
        Assert.True(Master.Replay);
        Assert.Equal("CHASE", replay.CameraTitle.text);
        replay.Zoom.value = 0.2f;
        // A zoom slider value of 0.2 is expected to give a field of view of 48 degrees, within one
        // degree.
        Assert.Equal(48f, level.MainCameraComponent.fieldOfView, 1);
        EngineLoop.Run(10);
        // The replay can be anywhere along the recorded path, so the first matching position is
        // searched for. The next 200 frames must then follow the path to within 1 cm.
        int start = path.FindIndex(p => Vector3.Distance(p, a.transform.position) < 0.01f);
        Assert.True(start >= 0, "off the path flown");
        for (int k = 1; k <= 200; k++)
        {
            EngineLoop.Frame();
            Assert.True(Vector3.Distance(path[start + k], a.transform.position) < 0.01f, "frame " + k);
        }
        Assert.True(a.goAudioTurbina.GetComponent<AudioSource>().isPlaying);
        // After 100 more frames, the camera is expected to have moved on by itself from CHASE to
        // FLYBY.
        EngineLoop.Run(100);
        Assert.Equal("FLYBY", replay.CameraTitle.text);
    }

    [Fact]
    public void TheChaseAndTowerCamerasFollowTheAircraftAndTheFlybyWatchesTheWreck()
    {
        CrashAndReplay();
        Level_Replay level = Pilot.Level;
        Aircraft a = level.ActiveAircraft;
        MenuViewReplay replay = Menu.View<MenuViewReplay>();
        EngineLoop.Run(10);
        Assert.True(Aim(level) < 1f && Vector3.Distance(level.MainCamera.transform.position, a.transform.position) < 40f);
        // NextCamera from CHASE gives FLYBY. The loop waits for the replayed crash, so the wreck
        // model is the one showing.
        replay.NextCamera();
        for (int f = 0; f < 400 && a.Stato != eAereoState.ESPLOSO; f++) EngineLoop.Frame();
        EngineLoop.Run(2);
        Assert.Equal("FLYBY", replay.CameraTitle.text);
        Assert.True(a.goModelDestroyed.activeSelf && !a.goModel.activeSelf);
        Assert.True(Aim(level) < 1f, "flyby aims " + Aim(level));
        // One more NextCamera gives TOWER, which must also keep the aircraft centred.
        replay.NextCamera();
        EngineLoop.Run(2);
        Assert.Equal("TOWER", replay.CameraTitle.text);
        Assert.True(Aim(level) < 1f, "tower aims " + Aim(level));
    }

    [Fact]
    public void AnArrestingNetInTheSceneIsRecordedAndPlayedBackJointByJoint()
    {
        Rete net = null;
        Pilot.Fly(3, 2, beforeStart: () => net = Flight.Add<Rete>());
        RLineRender lines = net.GetComponent<RLineRender>();
        Transform joint = net.transform.GetChild(2);   // drawn at vertices[8], 5 m behind it: z -11 at rest
        EngineLoop.Run(20);
        // Moving the joint 7 m forward between recorded frames gives the replay a change to play
        // back.
        joint.localPosition += Vector3.forward * 7f;   // the net is pushed
        EngineLoop.Run(20);
        Pilot.Level.GameOver("test");
        EngineLoop.Run(2);
        Menu.View<MenuViewEnd>().Replay();
        // At the start of the replay the joint is drawn at rest. After 30 frames it must have been
        // played forward past z -6, toward -11 + 7 = -4.
        Assert.Equal(-11f, lines.vertices[8].z, 2);
        EngineLoop.Run(30);
        Assert.True(lines.vertices[8].z > -6f, "joint drawn at " + lines.vertices[8]);
        // The replay moves the joint itself, and the joint is expected to carry no Rigidbody.
        Assert.Null(joint.GetComponent<Rigidbody>());
    }

    [Fact]
    public void ARecordedFrameRoundTripsThroughSetReplayFrame()
    {
        Aircraft a = Pilot.Fly(3, 2);
        // The first frame is recorded before flaps, the G key, Horizontal input and Inversori
        // change; the later frame is recorded ten frames after they change.
        var first = (ObjectFrameAircraft)a.RecordReplayFrame();
        a.SetFlaps(20f);
        Input.TapKey(KeyCode.G);
        Input.SetAxis("Horizontal", 0.5f);
        InputManager.ActiveInputManager.Inversori = 1f;
        EngineLoop.Run(10);
        var later = (ObjectFrameAircraft)a.RecordReplayFrame();

        Master.Replay = true;
        a.InitReplay(first);
        // Playing first, then later, then first again checks that a frame overwrites every field,
        // not only the fields that changed.
        foreach (ObjectFrameAircraft frame in new[] { first, later, first })
        {
            a.SetReplayFrame(frame);
            var again = (ObjectFrameAircraft)a.RecordReplayFrame();
            // Position is compared as a distance. The other Vector3 fields are Euler angles and
            // are compared as rotations, so 359 and -1 degrees count as equal.
            foreach (FieldInfo field in typeof(ObjectFrameAircraft).GetFields().Where(f => f.Name != "Velocity" && f.Name != "Potenza" && f.Name != "Events"))
            {
                object want = field.GetValue(frame), got = field.GetValue(again);
                if (want is Vector3 v)
                    Assert.True(field.Name == "Position" ? Vector3.Distance(v, (Vector3)got) < 0.01f : Quaternion.Angle(Quaternion.Euler(v), Quaternion.Euler((Vector3)got)) < 0.01f, field.Name);
                else
                    Assert.Equal(want, got);
            }
        }
        // Master.Replay is static, so it is cleared to let later tests fly live.
        Master.Replay = false;
    }
}
