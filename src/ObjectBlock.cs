/*
 * Marks the ground under this object's box collider as unwalkable in both grid maps of the battle
 * game, sampling the box area every 0.1 world units. createColider needs the object named Game and
 * both of its grids to exist, and the gizmo outlines the scaled box.
 */
using UnityEngine;

public class ObjectBlock : MonoBehaviour {

	public int unitId;
	public BoxCollider2D box;
	void Start()
	{

	}
	public void createColider()
	{
			box = this.GetComponent<BoxCollider2D> ();
			if (box != null) {
					Vector2 size = box.size;
					// Only unitId 0 scales the box by the absolute transform scale; other ids use
					// the raw collider size.
					if (unitId == 0) {
							size = new Vector2 (Mathf.Abs (this.transform.localScale.x) * box.size.x, Mathf.Abs (this.transform.localScale.y) * box.size.y);
					}
					BattleGame battleGame = GameObject.Find ("Game").GetComponent<BattleGame> ();
					Vector3 left = new Vector3 (box.offset.x - size.x / 2, box.offset.y + size.y / 2);
					Vector3 worldLeft = transform.position + left;
					int xAxis = Mathf.RoundToInt (size.x / 0.1f);
					int yAxis = Mathf.RoundToInt (size.y / 0.1f);
					// Both loops include their end values, so a 1 by 0.5 box gives 11 by 6 = 66
					// sample points.
					for (float x=0; x<= xAxis; x++) {
							for (float y=0; y<= yAxis; y++) {
								Vector3 itemPos = worldLeft + new Vector3 (x * 0.1f, -y * 0.1f);
								Node node = battleGame.gridMap.NodeFromWorldPoint(itemPos);
								Node node2 = battleGame.gridMapGround2.NodeFromWorldPoint(itemPos);
									battleGame.gridMap.setNode (node.gridX, node.gridY, false);
									battleGame.gridMapGround2.setNode (node2.gridX, node2.gridY, false);
							}
					}
			}
	}
	void OnDrawGizmos()
	{
		if (unitId == 0) {
						Gizmos.color = Color.red;
						Gizmos.DrawWireCube (this.transform.position, new Vector3 (Mathf.Abs (this.transform.localScale.x) * box.size.x, Mathf.Abs (this.transform.localScale.y) * box.size.y, 1));
				}
	}
}
