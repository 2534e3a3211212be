/*
 * Pairs an index into a hero's current points with a minimum value; canSkill rejects a cast when
 * that point is below the value.
 */
using System;

namespace ggbattle.common.skills
{
	[Serializable]
	public class PointRequire
	{
		internal int index;
		internal int value;
		
		public PointRequire(int index, int value)
		{
			this.index = index;
			this.value = value;
		}
		
		public virtual int Index {
			get {
				return index;
			}
			set {
				this.index = value;
			}
		}
		
		public virtual int Value {
			get {
				return value;
			}
			set {
				this.value = value;
			}
		}
	}
}
