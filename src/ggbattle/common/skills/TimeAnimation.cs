using System;

namespace ggbattle.common.skills
{
	/// <summary>
	/// Block timings of a skill animation. endAnimation is stored relative to addPrefab.
	/// </summary>
	[Serializable]
	public class TimeAnimation
	{
		internal int addPrefab;

		internal int addEffect;

		internal int endAnimation;
		
		public TimeAnimation(int addPrefab, int addEffect, int endAnimation)
		{
			this.addPrefab = addPrefab;
			this.addEffect = addEffect;
			// Example: with addPrefab 5 and endAnimation 20, the stored value is 15.
			this.endAnimation = endAnimation - addPrefab;
		}
		
		public virtual int AddPrefab {
			get {
				return addPrefab;
			}
			set {
				this.addPrefab = value;
			}
		}
		
		public virtual int AddEffect {
			get {
				return addEffect;
			}
			set {
				this.addEffect = value;
			}
		}
		
		public virtual int EndAnimation {
			get {
				return endAnimation;
			}
			set {
				this.endAnimation = value;
			}
		}
		
		public virtual TimeAnimation clone()
		{
			// The constructor takes the absolute end, so addPrefab is added back to the stored one.
			return new TimeAnimation(addPrefab, addEffect, addPrefab + endAnimation);
		}

		public virtual TimeAnimation clone(float speed)
		{
			// A value of -1 marks travel-time delay and is kept as it is. Every other value is
			// divided by speed and truncated; the end is scaled as an absolute time.
			int newAdd = addEffect == -1 ? -1 : (int)(addEffect / speed);
			return new TimeAnimation((int)(addPrefab / speed), newAdd, (int)((addPrefab + endAnimation) / speed));
		}
	}
}
