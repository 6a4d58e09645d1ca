/// <summary>
/// A playable SATI (hero) the player owns: Type 0..5, Level 0..29, BaseSkillLevel (the sonic
/// skill level, raised with Level by Mng_Upgrade) and the lock state of its two skills.
/// </summary>
public class SATI
{
	/// <summary>
	/// Names of the SATI types by Type (0..5); Boom is the type UI_SetSonicDamage takes as the
	/// strongest for its full bar.
	/// </summary>
	public enum SATIType
	{
		Stun = 0,
		Boom,
		Wave,
		Gold,
		Ice,
		Helper,
	}

	public SInt Type = new SInt();
	public SInt Level = new SInt();
	public SInt BaseSkillLevel = new SInt();
	public SInt Skill0LockOutState = new SInt();
	public SInt Skill1LockOutState = new SInt();

	public SATI()
	{
	}

	public SATI(int type, int level, int baseSkillLevel)
	{
		Type.set(type);
		Level.set(level);
		BaseSkillLevel.set(baseSkillLevel);
	}

	/// <summary>
	/// Damage of this SATI at its level, from the SATI balance table.
	/// </summary>
	public float GetDamage()
	{
		return CVSATI.GetDefaultDamageSATI(Type.get(), Level.get());
	}
}
