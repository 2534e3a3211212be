/*
 * Base record for a timed effect on a unit: an effect kind, a block window, a value and a hit
 * prefab index. Subclasses fill these fields in their constructors.
 */
namespace ggbattle.common.battleeffect
{
	public class AEffect
	{
		internal int effectId;
		internal int startBlock;
		internal int endBlock;
		/// <summary>
		/// Amount the effect applies. BuffEffect reads it through getPoint, since this class has no
		/// property for it.
		/// </summary>
		internal float point;
		internal int hitPrefab;

		public virtual int EffectId
		{
			get
			{
				return this.effectId;
			}
			set
			{
				this.effectId = value;
			}
		}

		public virtual int StartBlock
		{
			get
			{
				return this.startBlock;
			}
			set
			{
				this.startBlock = value;
			}
		}

		public virtual int EndBlock
		{
			get
			{
				return this.endBlock;
			}
			set
			{
				this.endBlock = value;
			}
		}

		public virtual int HitPrefab
		{
			get
			{
				return this.hitPrefab;
			}
			set
			{
				this.hitPrefab = value;
			}
		}
	}
}
