/*
 * Logs a unit entering or leaving the field. One constructor builds a removal record with only the
 * id and side. The other builds an add record with hero id, HP truncated to int, move speed,
 * position and addType. activeSkillInfor can then fill the skill fields, which otherwise stay 0.
 */
namespace ggbattle.common.objects
{
	public class HeroSummonAction : AAction
	{
		public static int PREPARED_DEPLOY = 0;
		public static int DEPLOY = 1;
		public static int SUMMON = 2;

		/// <summary>
		/// Indexed by addType, so the names line up with PREPARED_DEPLOY, DEPLOY and SUMMON only
		/// while those keep the values 0, 1 and 2.
		/// </summary>
		public static string[] addName = new string[] {"PREPARED_DEPLOY", "DEPLOY", "SUMMON"};

		public Position pos;
		public int id; // instance id
		public int heroId; // logic id
		public int hp; // max hp
		public int currentHp;
		public float moveSpeed;
		public bool add;
		public bool team1;
		public int addType; // 0: PREPARED_DEPLOY,1: DEPLOY, 2: SUMMON
		public float skillCountDown;
		public float currentCountDown;
		public float range;
		public int inputType;

		/// <summary>
		/// Removal record. add is false and pos is null, so ToString leaves out the position.
		/// </summary>
		public HeroSummonAction(int id, bool team1)
		{
			this.actionId = AAction.SUMMON;
			this.id = id;
			this.add = false;
			this.team1 = team1;
		}
		public HeroSummonAction(int id, int heroId, float hp, float currentHp, float moveSpeed, Position pos, bool team1, int addType)
		{
			this.actionId = AAction.SUMMON;
			this.id = id;
			this.add = true;
			this.heroId = heroId;
			// The casts truncate, so an HP of 99.7 is stored as 99.
			this.hp = (int) hp;
			this.currentHp = (int) currentHp;
			this.moveSpeed = moveSpeed;
			this.team1 = team1;
			this.pos = pos;
			this.addType = addType;
		}

		virtual public void activeSkillInfor(float skillCountDown, float currentCountDown, int inputType, float range)
		{
			this.skillCountDown = skillCountDown;
			this.currentCountDown = currentCountDown;
			this.inputType = inputType;
			this.range = range;
		}

		public override string ToString()
		{
			return "summon: team=" + team1 + ", addType=" + addName[addType] + ",heroId=" + heroId + ", hp=" + hp + ", moveSpeed=" + moveSpeed + (pos == null ? "" : ", x=" + pos.x + ", y=" + pos.y);
		}
	}
}
