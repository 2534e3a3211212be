using System;

namespace ggbattle.dependence
{
	using Position = ggbattle.common.Position;

	public class BattleMath
	{
		public static float distance(Position a, Position b)
		{
			return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
		}

		/// <summary>
		/// True when pos lies in the y band between the two corners (the x values are ignored).
		/// </summary>
		public static bool inYArea(Position corner1, Position corner2, Position pos)
		{
			return pos.y >= corner1.y && pos.y <= corner2.y;
		}
	}
}
