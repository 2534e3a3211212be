using System.Collections.Generic;
using ggbattle.common.skills;

namespace weldarel.domain
{
	/// <summary>
	/// A hero of the lane battle as the data gives it: its points (see PointIndex) and its skills,
	/// the first being the normal attack.
	/// </summary>
	public class HeroEntity
	{
		public int id;
		public float[] point;
		public List<Skills> skills = new List<Skills>();
	}
}
