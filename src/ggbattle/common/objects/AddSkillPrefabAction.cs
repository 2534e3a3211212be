/*
 * Logs an effect prefab placed at a position for a given block.
 */
namespace ggbattle.common.objects
{
	public class AddSkillPrefabAction : AAction
	{
		public int effectId;
		public Position pos;
		public int blockEffect;

		public AddSkillPrefabAction(int effectId, Position pos, int blockEffect)
		{
			this.actionId = AAction.ADD_SKILL_EFFECT;
			this.effectId = effectId;
			this.pos = pos;
			this.blockEffect = blockEffect;
		}
		/// <summary>
		/// Reads pos.x and pos.y, so pos must not be null.
		/// </summary>
		public override string ToString()
		{
			return "addPrefab: id=" + effectId + ", x=" + pos.x + ", y=" + pos.y + ", blockEffect=" + blockEffect;
		}
	}
}
