/*
 * Logs a skill animation with its position and attack speed.
 */
namespace ggbattle.common.objects
{
	public class SkillAction : AAction
	{
		public int animationIndex;
		public Position pos;
		public float atkSpeed;
		public int blockEffect;

		/// <summary>
		/// blockEffect is not set here, so it stays 0 unless assigned, yet ToString still prints
		/// it.
		/// </summary>
		public SkillAction(int animationIndex, float atkSpeed, Position pos)
		{
			this.actionId = AAction.SKILL;
			this.animationIndex = animationIndex;
			this.pos = pos;
			this.atkSpeed = atkSpeed;
		}
		public override string ToString()
		{
			return "skill: anim=" + animationIndex + ", x=" + pos.x + ", y=" + pos.y + ", speed=" + atkSpeed + ", blockEffect=" + blockEffect;
		}
	}
}
