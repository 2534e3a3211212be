/*
 * A timed effect tagged EFFECT_SPECIAL. type selects the special behaviour, which lasts until
 * endBlock.
 */
namespace ggbattle.common.battleeffect
{
	public class SpecialEffect : AEffect
	{
		public int type;

		public SpecialEffect(int type, int hitPrefab, int endBlock)
		{
			this.effectId = skills.SkillEffect.EFFECT_SPECIAL;
			this.type = type;
			this.hitPrefab = hitPrefab;
			this.endBlock = endBlock;
		}
	}
}
