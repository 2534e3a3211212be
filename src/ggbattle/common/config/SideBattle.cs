/*
 * Builds two three-waypoint paths and two rectangles for one side of the field. On team 1 the
 * paths run from x -4.2 to 4.2. On the other side they run from 4.2 to -4.2, the middle waypoint
 * sits at 0.28 instead of -0.48, and the rectangles swap. getPath hands a position one of the two
 * paths.
 */
using System.Collections.Generic;

namespace ggbattle.common.config
{

	public class SideBattle
	{
		/// <summary>
		/// Each area is stored as two corners. All four areas span x from -5 to 5 and differ only
		/// in their y range, which meets at -0.23.
		/// </summary>
		protected internal Position[] leftArea = new Position[2], rightArea = new Position[2];
		protected internal List<Position> leftPath = new List<Position>();
		protected internal List<Position> rightPath = new List<Position>();

		public SideBattle(bool team1)
		{
			if (team1)
			{
				leftPath.Add(new Position(-4.2f, 0.69f));
				leftPath.Add(new Position(-0.48f, 0.69f));
				leftPath.Add(new Position(4.2f, 0.69f));

				rightPath.Add(new Position(-4.2f, -1.19f));
				rightPath.Add(new Position(-0.48f, -1.19f));
				rightPath.Add(new Position(4.2f, -1.19f));

				leftArea[0] = new Position(-5f, -0.23f);
				leftArea[1] = new Position(5f, 2f);

				rightArea[0] = new Position(-5f, -2f);
				rightArea[1] = new Position(5f, -0.23f);
			}
			else
			{
				rightPath.Add(new Position(4.2f, 0.69f));
				rightPath.Add(new Position(0.28f, 0.69f));
				rightPath.Add(new Position(-4.2f, 0.69f));

				leftPath.Add(new Position(4.2f, -1.19f));
				leftPath.Add(new Position(0.28f, -1.19f));
				leftPath.Add(new Position(-4.2f, -1.19f));

				leftArea[0] = new Position(-5f, -2f);
				leftArea[1] = new Position(5f, -0.23f);

				rightArea[0] = new Position(-5f, -0.23f);
				rightArea[1] = new Position(5f, 2f);
			}
		}

		virtual public List<Position> getPath(Position pos)
		{
			// Returns leftPath when BattleMath.inYArea accepts pos against the two leftArea
			// corners, and rightPath otherwise. The caller gets the shared list itself.
			return ggbattle.dependence.BattleMath.inYArea(leftArea[0], leftArea[1], pos) ? leftPath : rightPath;
		}
	}

}
