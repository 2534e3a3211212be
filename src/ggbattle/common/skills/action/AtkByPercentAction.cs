/*
 * Carries the settings of one percent-based attack action as plain fields: which point it reads,
 * the percent type, base amounts, two durations, damage type, radius, aura flag and blood steal.
 * The constructor stores every argument unchanged, with no checks, and passes actionId to
 * DefaultAction.
 */
using System;

namespace ggbattle.common.skills.action
{
	public class AtkByPercentAction : DefaultAction
	{
		
		/// <summary>
		/// Entries are nullable, so readers must handle missing values. The array is kept by
		/// reference, so later changes by the caller show here.
		/// </summary>
		private float?[] @base;
		private int index;
		private int typePercent;
		private int duration;
		private int sDuration;
		private int typeDamage;
		private float radius;
		private bool aura;
		private float bloodSteal;
		
		public AtkByPercentAction(int actionId, int index, int typePercent, float?[] @base, int duration, int sDuration, int typeDamage, float radius, bool aura, float bloodSteal) : base(actionId)
		{
			this.index = index;
			this.typePercent = typePercent;
			this.@base = @base;
			this.duration = duration;
			this.sDuration = sDuration;
			this.typeDamage = typeDamage;
			this.radius = radius;
			this.aura = aura;
			this.bloodSteal = bloodSteal;
		}
		
		public virtual float?[] Base {
			get {
				return @base;
			}
			set {
				this.@base = value;
			}
		}

		public virtual int Index {
			get {
				return index;
			}
			set {
				this.index = value;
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
		/// sDuration is exposed through a pair of get and set methods rather than a property.
		/// </summary>
		public virtual int getsDuration() {
			return sDuration;
		}

		public virtual void setsDuration(int sDuration) {
			this.sDuration = sDuration;
		}
		
		public virtual int TypeDamage {
			get {
				return typeDamage;
			}
			set {
				this.typeDamage = value;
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
		
		public virtual int TypePercent {
			get {
				return typePercent;
			}
			set {
				this.typePercent = value;
			}
		}
		
		public virtual float BloodSteal {
			get {
				return bloodSteal;
			}
			set {
				this.bloodSteal = value;
			}
		}
	}
}
