/*
 * HUD tests attach cockpit readouts, alarm LEDs, the mission timer, ground-proximity callouts and
 * input controls to a running mission. They set aircraft or state values directly, step frames and
 * read back label text, LED states, colours and played clips. Helpers build alarms with optional
 * setup and bare control objects whose named children each carry a sprite. The Receiver records,
 * in order, the messages a control sends to its own GameObject, so message sequences can be
 * asserted.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class HudTests
{
    /// <summary>Records the messages a control sends to its own object.</summary>
    class Receiver : MonoBehaviour
    {
        /// <summary>
        /// Entries arrive in call order, so assertions compare whole sequences.
        /// </summary>
        public readonly List<string> Got = new List<string>();
        void OnSwitch(bool on) => Got.Add("OnSwitch " + on);
        void Hided() => Got.Add("Hided");
        void Showed() => Got.Add("Showed");
        void OnClick() => Got.Add("OnClick");
    }

    static string Text(Component c) => c.GetComponent<UILabel>().text;

    static GUI_CurrentAltidute_Label Altitude(GUI_CurrentAltidute_Label.AltitudeMode mode)
    {
        var label = Flight.Add<GUI_CurrentAltidute_Label>();
        label.Mode = mode;
        return label;
    }

    [Fact]
    public void AltitudeReadoutsFollowTheAircraftAndADamagedSensorBlinksErr()
    {
        Level_Replay level = Flight.Start(3, 2);
        var total = Altitude(GUI_CurrentAltidute_Label.AltitudeMode.Total);
        var kilo = Altitude(GUI_CurrentAltidute_Label.AltitudeMode.Kilo);
        var part = Altitude(GUI_CurrentAltidute_Label.AltitudeMode.Kilo_Part);
        EngineLoop.Run(25);
        // The total readout in feet, times 0.3048, must land within 30 m of the aircraft's
        // altitude. For 2345 ft, the kilo label shows "2" and the part shows "345", zero-padded to
        // three digits.
        int feet = int.Parse(Text(total));
        Assert.InRange(feet * 0.3048f, level.ActiveAircraft.Altitude - 30f, level.ActiveAircraft.Altitude + 30f);
        Assert.Equal(feet / 1000 + " " + (feet % 1000).ToString("000"), Text(kilo) + " " + Text(part));

        level.ActiveAircraft.damageManager.altitudeSensor.isCurrentyDamaged = true;
        // 26 frames let the damaged-sensor blink settle before sampling.
        EngineLoop.Run(26);
        var seen = new HashSet<string>();
        // Eight samples 13 frames apart catch both blink phases: the total flips between "ERR" and
        // empty, while the kilo label stays empty.
        for (int i = 0; i < 8; i++) { EngineLoop.Run(13); seen.Add(Text(total) + "|" + Text(kilo)); }
        Assert.Equal(new[] { "ERR|", "|" }, seen.OrderByDescending(s => s));
    }

    [Fact]
    public void AltitudePartIsPaddedAndVerticalSpeedClampsToSixThousandFeetAMinute()
    {
        Flight.Start(3, 2);
        var part = Altitude(GUI_CurrentAltidute_Label.AltitudeMode.Kilo_Part);
        var vs = Flight.Add<GUI_CurrentVerticalSpeed_Label>();
        // At 2005.5 ft the thousands fall away and the part shows "005".
        StateManager.ActiveStateManager.Altitude = 2005.5f * 0.3048f;
        // -100 m/s is about -19685 ft/min, so it clamps to 6000 shown after a minus and padding. 1
        // m/s is 196.85 ft/min and shows as " 196": truncated, with a space in the sign position.
        StateManager.ActiveStateManager.VerticalSpeed = -100f;
        part.UpdateNow();
        vs.UpdateNow();
        Assert.Equal("005", Text(part));
        Assert.Matches("^- +6000$", Text(vs));
        StateManager.ActiveStateManager.VerticalSpeed = 1f;
        vs.UpdateNow();
        Assert.Equal(" 196", Text(vs));
    }

    /// <summary>
    /// Adds the alarm, lets the caller configure it before any frame runs, and returns its LED
    /// object.
    /// </summary>
    static GameObject Led<T>(System.Action<T> set = null) where T : GUI_Alarm_Base
    {
        T alarm = Flight.Add<T>();
        set?.Invoke(alarm);
        return alarm.led;
    }

    [Fact]
    public void AlarmLedsLightOnALowTankMovingFlapsAndTheMasterAlarm()
    {
        Level_Replay level = Flight.Start(3, 2);
        Aircraft aircraft = level.ActiveAircraft;
        GameObject fuel = Led<GUI_Alarm_Fuel>(), flaps = Led<GUI_Alarm_FlapMoving>(), master = Led<GUI_Alarm_Manager_Led>();
        // After 30 normal frames no LED is lit, so everything lit afterwards comes from the
        // changes below.
        EngineLoop.Run(30);
        Assert.False(fuel.activeSelf || flaps.activeSelf || master.activeSelf);
        // A 0.04 left tank, flaps moving toward 20, and a damaged airbrake at full input each
        // fault a system; the master LED is expected to light with them.
        aircraft.fuelManager.leftQuantity = 0.04f;
        aircraft.SetFlaps(20f);
        aircraft.damageManager.airBrake.isCurrentyDamaged = true;
        InputManager.ActiveInputManager.Airbrake = 1f;
        EngineLoop.Run(2);
        Assert.True(fuel.activeSelf && flaps.activeSelf && master.activeSelf);
    }

    [Fact]
    public void FuelAlarmsLightOnlyPastTheirThresholds()
    {
        Level_Replay level = Flight.Start(3, 2);
        FuelManager tanks = level.ActiveAircraft.fuelManager;
        GameObject right = Led<GUI_Alarm_Fuel>(a => a.alarmType = GUI_Alarm_Fuel.AlarmType.right);
        GameObject asy = Led<GUI_Alarm_Fuel>(a => a.alarmType = GUI_Alarm_Fuel.AlarmType.asy);
        // At 0.40 and 0.37 the tanks differ by 0.03 and neither is low, so nothing lights. At 0.33
        // the gap is 0.07, lighting asymmetry while right is not yet low. At 0.04 right lights
        // too.
        tanks.leftQuantity = 0.40f;
        tanks.rightQuantity = 0.37f;
        EngineLoop.Run(2);
        Assert.False(right.activeSelf || asy.activeSelf);
        tanks.rightQuantity = 0.33f;
        EngineLoop.Run(2);
        Assert.True(asy.activeSelf);
        Assert.False(right.activeSelf);
        tanks.rightQuantity = 0.04f;
        EngineLoop.Run(2);
        Assert.True(right.activeSelf);
    }

    [Fact]
    public void MissionTimerCountsDownTurnsRedUnderTenSecondsAndTimesOutOnce()
    {
        Level_Replay level = Flight.Start(3, 2);
        var timer = Flight.Add<MissionTimer>();
        // A 14-second mission: under 10 seconds the label turns red, and at zero the timer
        // disables itself and ends the flight with the timeout reason.
        timer.missionTime = 14f;
        EngineLoop.Run(1);
        Assert.Equal("00:12", timer.timeLabel.text);
        Assert.NotEqual(Color.red, timer.timeLabel.color);
        EngineLoop.Run(150);
        Assert.Equal("00:09", timer.timeLabel.text);
        Assert.Equal(Color.red, timer.timeLabel.color);
        EngineLoop.Run(600);
        Assert.Equal("00:00", timer.timeLabel.text);
        Assert.False(timer.enabled);
        Assert.IsType<MenuViewEnd>(MenuMaster.instance.ActiveMenuView);
        Assert.Equal("msg_gameover_timeout", level.EndMessage);
    }

    static GPWS Gpws()
    {
        GPWS gpws = Flight.Add<GPWS>();
        // Callouts at 1000, 500 and 100 ft; each clip is named after its height, so played clips
        // can be read back as text.
        gpws.landingsAlert = new[] { 1000, 500, 100 }.Select(ft => new GPWS.GPWSLanding { target = ft, clip = new AudioClip("gpws" + ft) }).ToArray();
        gpws.RetardClip = new AudioClip("retard");
        // The state manager is frozen so Fly's altitudes stick, and 300 frames let the mission
        // settle before any callout is counted.
        StateManager.ActiveStateManager.enabled = false;
        EngineLoop.Run(300);
        return gpws;
    }

    /// <summary>
    /// Holds each altitude (feet converted to metres) for 60 frames, then returns the names of
    /// every one-shot played so far, in order and comma-joined.
    /// </summary>
    static string Fly(GPWS gpws, params float[] feet)
    {
        foreach (float ft in feet)
        {
            StateManager.ActiveStateManager.Altitude = ft * 0.3048f;
            EngineLoop.Run(60);
        }
        return string.Join(",", gpws.GetComponent<AudioSource>().OneShots.Select(c => c.name));
    }

    [Fact]
    public void GpwsCallsTheHeightsPassedDescendingWithTheGearDownAndRetardNearTheGround()
    {
        Level_Replay level = Flight.Start(3, 2);
        level.ActiveAircraft.LandingGearState = eGearState.DOWN;
        GPWS gpws = Gpws();
        // 1100 to 900 crosses 1000, 900 to 450 crosses 500, and 450 to 90 crosses 100; 10 ft then
        // triggers retard.
        Assert.Equal("gpws1000,gpws500,gpws100,retard", Fly(gpws, 1100, 900, 450, 90, 10));
    }

    [Fact]
    public void GpwsNeverRepeatsACalloutIsSilentWithTheGearUpAndLeavesWithTheRadioOff()
    {
        Level_Replay level = Flight.Start(3, 2);
        level.ActiveAircraft.LandingGearState = eGearState.DOWN;
        GPWS gpws = Gpws();
        // Crossing 1000 ft down twice still gives a single callout.
        Assert.Equal("gpws1000", Fly(gpws, 1100, 900, 1100, 900));
        level.ActiveAircraft.LandingGearState = eGearState.UP;
        // With the gear up, descending through 500 adds nothing.
        Assert.Equal("gpws1000", Fly(gpws, 450));
        PlayerPrefs.SetString("AudioRadioEnabled", "0");
        // With the radio pref off the component is destroyed, and Unity's overloaded == reports a
        // destroyed object as null.
        Assert.True(Gpws() == null);
    }

    [Fact]
    public void AStepsControlPulsesRedWithItsVerbUntilTheStepEnds()
    {
        Level_Replay level = Flight.Start(3, 2);
        // The first step names a control and the verb child "up" to show on it; the second step
        // only waits on a message.
        level.Steps = new List<LevelStep> {
            new LevelStep(TextMessageEntity.CreateLocalized("push"), "0_Throttle", "up"),
            new LevelStep(TextMessageEntity.CreateLocalized("next")) };
        level.SetStep(0);
        SingleControlManager control = Manager.instance.getControl("0_Throttle");
        UIWidget widget = control.GetComponent<UIWidget>();
        EngineLoop.Run(16);
        Assert.True(control.transform.Find("up").gameObject.activeSelf);
        // Mid-pulse the widget is full red with green below 0.2.
        Assert.True(widget.color.g < 0.2f && widget.color.r == 1f, widget.color.ToString());
        EngineLoop.Run(600);
        // Once the step ends, the colour goes back to white and the verb child is hidden.
        Assert.Same(level.Steps[1], level.CurrentStep);
        Assert.Equal(Color.white, widget.color);
        Assert.False(control.transform.Find("up").gameObject.activeSelf);
    }

    static GameObject Control(string name, params string[] parts)
    {
        var go = new GameObject(name);
        // Each named part gets a UISprite, which is the UIWidget the assertions look for.
        foreach (string part in parts) { var k = new GameObject(part); k.transform.SetParent(go.transform, false); k.AddComponent<UISprite>(); }
        return go;
    }

    [Fact]
    public void FireHandleCyclesAndSwitchesAutoReturnSliderEasesBackAndHiderReports()
    {
        Flight.Start(3, 2);
        GameObject handle = Control("fire", "closeStateOn", "closeStateOff", "openStateOn", "openStateOff", "pressedStateOn", "pressedStateOff");
        Receiver got = handle.AddComponent<Receiver>();
        var fire = handle.AddComponent<SingleControlManager_Fire>();
        // Three clicks send OnSwitch true and then false. GetComponentsInChildren skips inactive
        // children, so only the one visible state, openStateOff, is listed.
        fire.OnClick(); fire.OnClick(); fire.OnClick();
        EngineLoop.Run(1);
        Assert.Equal(new[] { "OnSwitch True", "OnSwitch False" }, got.Got);
        Assert.Equal(new[] { "openStateOff" }, handle.GetComponentsInChildren<UIWidget>().Select(w => w.name));

        var lever = Control("lever").AddComponent<SingleControlManager_SliderAutoReturn>();
        lever.ReleasePosition = 0.5f;
        UISlider slider = lever.GetComponent<UISlider>();
        slider.value = 1f;
        // While pressed the slider holds at 1; after release it eases to ReleasePosition 0.5
        // within 100 frames.
        lever.SendMessage("OnPress", true);
        EngineLoop.Run(20);
        Assert.Equal(1f, slider.value);
        lever.SendMessage("OnPress", false);
        EngineLoop.Run(100);
        Assert.Equal(0.5f, slider.value);

        GameObject panel = Control("panel", "face");
        Receiver moves = panel.AddComponent<Receiver>();
        var hider = panel.AddComponent<SingleControlManager_Hider>();
        // Showing and then hiding the panel must report Showed before Hided.
        hider.isHide = false;
        EngineLoop.Run(100);
        hider.isHide = true;
        EngineLoop.Run(200);
        Assert.Equal(new[] { "Showed", "Hided" }, moves.Got);
    }

    [Fact]
    public void GamepadButtonsClickTheUiTheHelpShowsTheKeyAndTheStickSteers()
    {
        Level_Replay level = Flight.Start(3, 2);
        GameObject button = Control("button");
        Receiver got = button.AddComponent<Receiver>();
        button.AddComponent<JoyMainAction>();
        var help = Control("help").AddComponent<GUI_ActionHelp>();
        help.ActionName = "Confirm";
        Input.TapKey(KeyCode.Return);          // Confirm: the key bound to it
        Input.SetAxis("Horizontal", 1f);       // the stick, as the host's `axis Horizontal 1`
        // One tap clicks the button once, the help label names the bound key, and full stick
        // deflection sets AsseH to 1.
        EngineLoop.Run(5);
        Assert.Equal(new[] { "OnClick" }, got.Got);
        Assert.Equal("Return", Text(help));
        Assert.Equal(1f, level.ActiveAircraft.AsseH, 2);
    }
}
