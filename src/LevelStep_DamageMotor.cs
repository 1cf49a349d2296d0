/*
 * A message-less level step that damages one engine of the active aircraft during Init, using the
 * chosen damage type and amount. Stop turns the engine off on both the panel switch and the input
 * manager and shows a smoke puff. A positive damage value breaks the engine, and Explode sets it
 * on fire. These checks are independent, so Explode with damage above zero both breaks and fires
 * the engine.
 */
using UnityEngine;

public class LevelStep_DamageMotor : LevelStep
{
     public enum DamageType
    {
        Stop,
        Damage,
        Explode
    }

    private int engineIndex;
    private DamageType damageType;
    private float damage;


    public LevelStep_DamageMotor( int _engineIndex, DamageType _damageType )
        :base( null )
    {
        // With this constructor damage stays 0, so Init acts only for Stop or Explode.
        delayFromStart = 0;
        delayFromAudioClip = 1.5f;
        engineIndex = _engineIndex;
        damageType = _damageType;
        damage = 0;
        audioClipName = "engineOff";
    }

    public LevelStep_DamageMotor(int _engineIndex, DamageType _damageType, float _damage)
        : base(null)
    {
        delayFromStart = 0;
        delayFromAudioClip = 1.5f;
        engineIndex = _engineIndex;
        damageType = _damageType;
        damage = _damage;
        audioClipName = "engineOff";
    }

    public override void Init()
    {
        base.Init();

        Engine engine = Level.ActiveLevel.ActiveAircraft.goEngineManager[engineIndex];

        if (damageType == DamageType.Stop )
        {
            // Panel switch names are 1-based, so engineIndex 0 looks up "1_EngineSwitch1".
            SingleControlManager_Switch controlSwitch = Manager.instance.getControl("1_EngineSwitch" + (engineIndex+1)) as SingleControlManager_Switch;
            // The switch graphic and the input state are both set off, so the panel and the input
            // stay in step.
            controlSwitch.Checked = false;
            InputManager.ActiveInputManager.setEngineSwitch(engineIndex, false);

            engine.SmokePuff();
        }

        if (damage > 0)
        {
            engine.BrokeEngine(damage);
        }

        if (damageType == DamageType.Explode)
        {
            engine.FireEngine();
        }
    }
}
