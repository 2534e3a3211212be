/*
 * Logs a special effect being added to or removed from a unit, together with its hit prefab.
 */
namespace ggbattle.common.objects
{
	using SkillEffect = ggbattle.common.skills.SkillEffect;

	public class BeSpecialEffect : AAction
	{
		public int effectType;
		public int hitPrefab;
		public bool add;

		public BeSpecialEffect(int effectType, int hitPrefab, bool add)
		{
			this.actionId = AAction.BE_EFFECT;
			this.effectType = effectType;
			this.hitPrefab = hitPrefab;
			this.add = add;
		}
		public override string ToString()
		{
			// Looks up SkillEffect.SPECIAL_NAME by effectType, so the type must be a valid index
			// into it.
			return "special " + SkillEffect.SPECIAL_NAME[effectType] + ": " + add;
		}
	}
}
