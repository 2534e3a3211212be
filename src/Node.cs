using UnityEngine;

public class Node{
    /* thể hiện node này có thể đi xuyên qua được hay ko?*/
    public bool walkable;

    /* Vị trí của node trong bối cảnh game*/
    public Vector3 worldPosition;

    /* Vị trí của node trong grid map*/
    public int gridX,gridY;

    /* Các thuộc tính phục vụ mục đích tìm đường*/
    public int gCost, hCost;
    /// <summary>
    /// Sum of the two costs, for example 14 + 20 = 34.
    /// </summary>
    public int fCost
    {
        get
        {
            return gCost + hCost;
        }
    }
    public Node parent;
	public Node(bool _walkable, Vector3 _worldPos, int _gridX, int _gridY)
    {
        walkable = _walkable;
        worldPosition = _worldPos;
        gridX = _gridX;
        gridY = _gridY;
    }
	/// <summary>
	/// MemberwiseClone copies the fields; parent stays the same reference.
	/// </summary>
	public Node ShallowCopy()
	{
		return (Node) this.MemberwiseClone();
	}
}
