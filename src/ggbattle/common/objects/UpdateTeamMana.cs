/*
 * Logs the team's mana and its last update block, as TeamBattle.updateMana does after each change.
 */
namespace ggbattle.common.objects
{
	public class UpdateTeamMana : AAction
	{
		public int mana;
		public int updateBlock;

		public UpdateTeamMana(int mana, int updateBlock)
		{
			this.actionId = AAction.UPDATE_TEAM_MANA;
			this.mana = mana;
			this.updateBlock = updateBlock;
		}
		public override string ToString()
		{
			return "UPDATE_TEAM_MANA: mana=" + mana + ", updateBlock=" + updateBlock;
		}
	}
}
