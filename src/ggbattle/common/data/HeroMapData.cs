/*
 * A serializable record of one hero placement: hero id, a skill-level string, level, generate
 * block, position slot and a float point array. The fields hold the state and plain properties
 * expose them.
 */
namespace ggbattle.common.data
{
	[System.Serializable]
	public class HeroMapData
	{
		private int heroId;
		private string levelSkill;
		private int level;
		private long generateBlock;
		private int position;
		private float[] point;

		// Getter-Setter

		public HeroMapData()
		{
		}

		/// <summary>
		/// Copies point element by element, so later changes to the caller's array do not reach
		/// this record. A null point throws on point.Length.
		/// </summary>
		public HeroMapData(int heroId, string levelSkill, int level, long generateBlock, int position, float[] point)
		{
			this.heroId = heroId;
			this.levelSkill = levelSkill;
			this.level = level;
			this.generateBlock = generateBlock;
			this.position = position;
			this.point = new float[point.Length];
			for (int i = 0; i < point.Length; i++)
			{
				this.point[i] = point[i];
			}
		}

		public virtual int HeroId
		{
			get
			{
				return heroId;
			}
			set
			{
				this.heroId = value;
			}
		}

		public virtual string LevelSkill
		{
			get
			{
				return levelSkill;
			}
			set
			{
				this.levelSkill = value;
			}
		}

		public virtual int Level
		{
			get
			{
				return level;
			}
			set
			{
				this.level = value;
			}
		}

		public virtual long GenerateBlock
		{
			get
			{
				return generateBlock;
			}
			set
			{
				this.generateBlock = value;
			}
		}

		public virtual int Position
		{
			get
			{
				return position;
			}
			set
			{
				this.position = value;
			}
		}

		/// <summary>
		/// Unlike the constructor, the getter and setter share the array with the caller.
		/// </summary>
		public virtual float[] Point
		{
			get
			{
				return point;
			}
			set
			{
				this.point = value;
			}
		}
	}

}
