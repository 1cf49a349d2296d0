/*
 * Defines level steps that act on the active aircraft's systems. Some change state once in Init:
 * they flag components as damaged, put a given Damage object in their place, or empty a fuel tank.
 * The others report completion through isAccomplished by reading input, ASM or fuel state. Most
 * reach the aircraft through Level.ActiveLevel.ActiveAircraft when they run, so that level and
 * aircraft must exist by then.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelStep_Damage : LevelStep {
	DamagesManager.DamageMask damageMask;
	Damage damage;

	/// <summary>
	/// The single Damage instance is assigned to every slot the mask selects, so those slots end up
	/// sharing one object.
	/// </summary>
	public LevelStep_Damage(DamagesManager.DamageMask _damageMask, Damage _damage) : base(null) {
		damageMask = _damageMask;
		damage = _damage;
	}

	/// <summary>
	/// With no Damage object given, Init only flags the aircraft's existing components as damaged
	/// instead of replacing them.
	/// </summary>
	public LevelStep_Damage(DamagesManager.DamageMask _damageMask) : base(null) {
		damageMask = _damageMask;
		damage = null;
	}

	/// <summary>
	/// Unlike LevelStep_RemoveFuel, this Init does not call base.Init.
	/// </summary>
	public override void Init() {

		DamagesManager damageManager = Level.ActiveLevel.ActiveAircraft.damageManager;
		if (damage == null) {
			// Each flag is tested on its own, so a mask combining SpeedSensor and LeftTank damages
			// both, and a zero mask changes nothing.
			if ((damageMask & DamagesManager.DamageMask.SpeedSensor) != 0) {
				damageManager.speedSensor.isCurrentyDamaged = true;
			}

			if ((damageMask & DamagesManager.DamageMask.AltitudeSensor) != 0) {
				damageManager.altitudeSensor.isCurrentyDamaged = true;
			}

			if ((damageMask & DamagesManager.DamageMask.ASM) != 0) {
				damageManager.asm.isCurrentyDamaged = true;
			}

			if ((damageMask & DamagesManager.DamageMask.LeftTank) != 0) {
				damageManager.leftTank.isCurrentyDamaged = true;
			}

			if ((damageMask & DamagesManager.DamageMask.RightTank) != 0) {
				damageManager.rightTank.isCurrentyDamaged = true;
			}
		} else {
			if ((damageMask & DamagesManager.DamageMask.SpeedSensor) != 0) {
				damageManager.speedSensor = damage;
			}

			if ((damageMask & DamagesManager.DamageMask.AltitudeSensor) != 0) {
				damageManager.altitudeSensor = damage;
			}

			if ((damageMask & DamagesManager.DamageMask.ASM) != 0) {
				damageManager.asm = damage;
			}

			if ((damageMask & DamagesManager.DamageMask.LeftTank) != 0) {
				damageManager.leftTank = damage;
			}

			if ((damageMask & DamagesManager.DamageMask.RightTank) != 0) {
				damageManager.rightTank = damage;
			}
		}

	}

}

public class LevelStep_ApuOn : LevelStep {
	public LevelStep_ApuOn(TextMessageEntity _message, string _tutorialControlName, string _tutorialVerb, TextMessagePool _solicitMessagesPool) : base(_message, _tutorialControlName, _tutorialVerb, _solicitMessagesPool) {
	}

	public LevelStep_ApuOn(TextMessageEntity _message, string _tutorialControlName, string _tutorialVerb) : base(_message, _tutorialControlName, _tutorialVerb, null) {
	}

	public LevelStep_ApuOn(TextMessageEntity _message) : base(_message) {
	}

	public override bool isAccomplished() {
		return InputManager.ActiveInputManager.isApuOn;
	}

}

public class LevelStep_ASM_Ok : LevelStep {
	public LevelStep_ASM_Ok(TextMessageEntity _message) : base(_message) {
	}

	public override bool isAccomplished() {
		// Both conditions must hold, so after ASM is flagged as damaged this stays false until
		// that flag is cleared, even with ASM on.
		return Level.ActiveLevel.ActiveAircraft.AsmOn && !Level.ActiveLevel.ActiveAircraft.damageManager.asm.isCurrentyDamaged;
	}

}

public class LevelStep_RemoveFuel : LevelStep {
	FuelManager.TankPosition tank;

	public LevelStep_RemoveFuel(FuelManager.TankPosition _tankPosition) : base(null) {
		tank = _tankPosition;
	}

	/// <summary>
	/// base.Init runs first. Then only the tank matching the stored position is set to zero, and
	/// any other TankPosition value leaves both quantities unchanged.
	/// </summary>
	public override void Init() {
		base.Init();
		if (tank == FuelManager.TankPosition.Left) {
			Level.ActiveLevel.ActiveAircraft.fuelManager.leftQuantity = 0;
		}

		if (tank == FuelManager.TankPosition.Right) {
			Level.ActiveLevel.ActiveAircraft.fuelManager.rightQuantity = 0;
		}
	}
}

public class LevelStep_ASY : LevelStep {
	public LevelStep_ASY(TextMessageEntity _message, string _tutorialControlName, string _tutorialVerb) : base(_message, _tutorialControlName, _tutorialVerb, null) {
	}

	public override bool isAccomplished() {
		// Completes as soon as the fuel manager is no longer in its ASY state.
		return !(Level.ActiveLevel.ActiveAircraft.fuelManager.isAsyState);
	}
}
