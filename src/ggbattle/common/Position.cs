namespace ggbattle.common
{
	/// <summary>
	/// A point on the battle field in world units.
	/// </summary>
	public class Position
	{
		public float x;
		public float y;

		public Position(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		virtual public Position clone()
		{
			return new Position(x, y);
		}
	}
}
