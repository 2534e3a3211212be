/*
 * Logs a hit: HP after the hit, HP lost, crit flag, damage type and hit prefab.
 */
namespace ggbattle.common.objects
{
	public class BeAttackAction : AAction
	{
		public int typeDamage;
		public bool crit;
		public int currentHp;
		public int looseHp;
		public int hitPrefab;

		public BeAttackAction(float currentHp, float looseHp, bool crit, int typeDamage, int hitPrefab)
		{
			this.actionId = AAction.BE_ATTACK;
			// The cast truncates toward zero, so an HP of 12.9 is stored as 12.
			this.currentHp = (int) currentHp;
			this.looseHp = (int) looseHp;
			this.crit = crit;
			this.typeDamage = typeDamage;
			this.hitPrefab = hitPrefab;
		}
		public override string ToString()
		{
			return "damage: hp=" + currentHp + ", looseHP=" + looseHp + ", typeDam=" + typeDamage + ", crit=" + crit;
		}
	}
}
