/*
 * Base for every action logged during a block. Each subclass constructor sets actionId to one of
 * the constants, and ToString is abstract so each subclass must describe itself.
 */
namespace ggbattle.common.objects
{
	public abstract class AAction
	{
		public const int UPDATE_TEAM_MANA = 0;
		public const int SUMMON = 1;
		public const int MOVE = 2;
		public const int SKILL = 3;
		public const int BE_ATTACK = 4;
		public const int BE_BUFF_POINT = 5;
		public const int ADD_SKILL_EFFECT = 6;
		public const int BE_EFFECT = 7;
		public const int UPDATE_SKILL = 8;
		public const int DEPLOY_CARD = 9;

		public int actionId;
		public abstract override string ToString();
	}
}
