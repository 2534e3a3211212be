/*
 * Stores a flat reduce action's settings: the point index it lowers, nullable amounts, two
 * durations, radius and aura flag. Values are kept exactly as passed, and DefaultAction keeps the
 * action code.
 */
using System;

namespace ggbattle.common.skills.action
{
	public class ReduceAction : DefaultAction
	{
		
		private int index;
		/// <summary>
		/// Entries are nullable, and the array is shared with the caller rather than copied.
		/// </summary>
		private float?[] point;
		private int duration;
		private int sDuration;
		private float radius;
		private bool aura;
		
		public ReduceAction(int actionId, int index, float?[] point, int duration, int sDuration, float radius, bool aura) : base(actionId)
		{
			this.index = index;
			this.point = point;
			this.duration = duration;
			this.sDuration = sDuration;
			this.radius = radius;
			this.aura = aura;
		}
		
		public virtual int Index {
			get {
				return index;
			}
			set {
				this.index = value;
			}
		}

		public virtual float?[] Point {
			get {
				return point;
			}
			set {
				this.point = value;
			}
		}

		
		public virtual float Radius {
			get {
				return radius;
			}
			set {
				this.radius = value;
			}
		}
		
		public virtual bool Aura {
			get {
				return aura;
			}
			set {
				this.aura = value;
			}
		}

		public virtual int Duration {
			get {
				return duration;
			}
			set {
				this.duration = value;
			}
		}

		/// <summary>
		/// sDuration is read and written through methods, not a property.
		/// </summary>
		public virtual int getsDuration() {
			return sDuration;
		}

		public virtual void setsDuration(int sDuration) {
			this.sDuration = sDuration;
		}
		 
	}
	
}
