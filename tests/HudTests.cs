using System.Collections.Generic;
using System.Linq;
using Rewired;
using UnityEngine;
using Xunit;

public class HudTests
{
    /// <summary>Records the messages a control sends to its own object.</summary>
    class Receiver : MonoBehaviour
    {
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
        int feet = int.Parse(Text(total));
        Assert.InRange(feet * 0.3048f, level.ActiveAircraft.Altitude - 30f, level.ActiveAircraft.Altitude + 30f);
        Assert.Equal(feet / 1000 + " " + (feet % 1000).ToString("000"), Text(kilo) + " " + Text(part));

        level.ActiveAircraft.damageManager.altitudeSensor.isCurrentyDamaged = true;
        EngineLoop.Run(26);
        var seen = new HashSet<string>();
        for (int i = 0; i < 8; i++) { EngineLoop.Run(13); seen.Add(Text(total) + "|" + Text(kilo)); }
        Assert.Equal(new[] { "ERR|", "|" }, seen.OrderByDescending(s => s));
    }

    [Fact]
    public void AltitudePartIsPaddedAndVerticalSpeedClampsToSixThousandFeetAMinute()
    {
        Flight.Start(3, 2);
        var part = Altitude(GUI_CurrentAltidute_Label.AltitudeMode.Kilo_Part);
        var vs = Flight.Add<GUI_CurrentVerticalSpeed_Label>();
        StateManager.ActiveStateManager.Altitude = 2005.5f * 0.3048f;
        StateManager.ActiveStateManager.VerticalSpeed = -100f;
        part.UpdateNow();
        vs.UpdateNow();
        Assert.Equal("005", Text(part));
        Assert.Matches("^- +6000$", Text(vs));
        StateManager.ActiveStateManager.VerticalSpeed = 1f;
        vs.UpdateNow();
        Assert.Equal(" 196", Text(vs));
    }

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
        EngineLoop.Run(30);
        Assert.False(fuel.activeSelf || flaps.activeSelf || master.activeSelf);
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
}
