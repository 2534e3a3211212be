/*
 * Logs a change to one unit point: its limit, current value, effect amount, hit prefab and whether
 * the change is added.
 */
namespace ggbattle.common.objects
{
	public class BuffPointAction : AAction
	{
		public int pointIndex;
		public float limitPoint;
		public float currentPoint;
		public float effectPoint;
		public int hitPrefab;
		public bool add;

		/// <summary>
		/// The parameters run limit, current, effect.
		/// </summary>
		public BuffPointAction(int pointIndex, float limitPoint, float currentPoint, float effectPoint, int hitPrefab, bool add)
		{
			this.actionId = AAction.BE_BUFF_POINT;
			this.pointIndex = pointIndex;
			this.limitPoint = limitPoint;
			this.effectPoint = effectPoint;
			this.currentPoint = currentPoint;
			this.hitPrefab = hitPrefab;
			this.add = add;
		}
		public override string ToString()
		{
			// Looks up the point's name in PointIndex.POINT_NAME, so pointIndex must be a valid
			// index into it.
			return "buff " + PointIndex.POINT_NAME[pointIndex] + ": limit=" + limitPoint + ", current=" + currentPoint + ", effect=" + effectPoint + ", prefab=" + hitPrefab + ", add=" + add;
		}
	}
}
