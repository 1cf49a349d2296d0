/// <summary>
/// One damageable system of the aircraft. rendered marks that the damage has been shown (the
/// rudder breaks once); damageAmount is how hard it acts (the rudder's forced deflection).
/// </summary>
public class Damage
{
	public bool isCurrentyDamaged = false;

	public bool rendered = false;

	public float damageAmount = 0f;
}
