/*
 * Logs a new skill countdown for the hero with id idHero. Both values are stored as given.
 */
namespace ggbattle.common.objects
{
	public class UpdateSkillAction : AAction
	{
		public int idHero; // Hero to update
		public float countdown;

		public UpdateSkillAction(int idHero, float countdown)
		{
			this.actionId = AAction.UPDATE_SKILL;
			this.idHero = idHero;
			this.countdown = countdown;
		}
		public override string ToString()
		{
			return "updateSkill: idHero=" + idHero + ", countdown=" + countdown;
		}
	}
}
