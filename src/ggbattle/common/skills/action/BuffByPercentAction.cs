/*
 * Stores a percent-based buff action: the point index, a percent type, nullable base amounts, two
 * durations, radius and aura flag. Each is kept as passed, and DefaultAction holds the action
 * code.
 */
using System;

namespace ggbattle.common.skills.action
{
	public class BuffByPercentAction : DefaultAction
	{
		
		private int index;
		private int typePercent;
		/// <summary>
		/// Entries are nullable, and the array is shared with the caller rather than copied.
		/// </summary>
		private float?[] @base;
		private int duration;
		private int sDuration;
		private float radius;
		private bool aura;
		
		public BuffByPercentAction(int actionId, int index, int typePercent, float?[] @base, int duration, int sDuration, float radius, bool aura) : base(actionId)
		{
			this.index = index;
			this.typePercent = typePercent;
			this.@base = @base;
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
		
		public virtual float?[] Base {
			get {
				return @base;
			}
			set {
				this.@base = value;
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
		/// sDuration is read and written through this method pair, not a property.
		/// </summary>
		public virtual int getsDuration() {
			return sDuration;
		}
		
		public virtual void setsDuration(int sDuration) {
			this.sDuration = sDuration;
		}
		
		public virtual int TypePercent {
			get {
				return typePercent;
			}
			set {
				this.typePercent = value;
			}
		}
	}
}
