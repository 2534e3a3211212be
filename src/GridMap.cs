/*
 * Overlays a square grid on an area and, every frame, draws a mesh of the cells that colliders on
 * unwalkableMask overlap. Cells are shaded by whether they hold mUnit alone or several colliders.
 * Start sizes the grid and builds its cells once. Update then calls updateGrid, which reclassifies
 * each cell and replaces the MeshFilter's mesh.
 */
using System.Collections.Generic;
using UnityEngine;

public class NodeMap
{
    /// <summary>
    /// 0 means the cell is not drawn, 1 means mUnit's collider is the only one overlapping, and 2
    /// means two or more colliders overlap.
    /// </summary>
    public int walkable;
    public Vector3 worldPosition;
    public int gridX;
    public int gridY;
    

    public NodeMap(int _walkable, Vector3 _worldPos, int _gridX, int _gridY)
    {
        walkable = _walkable;
        worldPosition = _worldPos;
        gridX = _gridX;
        gridY = _gridY;        
    }
};

public class GridMap : MonoBehaviour
{

    public LayerMask unwalkableMask;
    private MeshFilter meshFill;
    public Vector2 gridWorldSize;
    /// <summary>
    /// Used as the full side of a cell, so each cell spans nodeRadius / 2 either side of its
    /// centre.
    /// </summary>
    public float nodeRadius;
    private NodeMap[,] grid;
    public GameObject mUnit;
    
    int gridSizeX, gridSizeY;

    Vector3 worldBottomLeft;

    void Start()
    {
        // For example, gridWorldSize (10, 6) with nodeRadius 0.5 gives 20 × 12 cells.
        gridSizeX = Mathf.RoundToInt(gridWorldSize.x / nodeRadius);
        gridSizeY = Mathf.RoundToInt(gridWorldSize.y / nodeRadius);
        // Cell centres start half a cell in from the lower-left corner. For example, centre (0,0),
        // size (10,6) and nodeRadius 0.5 give (-4.75, -2.75).
        worldBottomLeft = transform.position - Vector3.right * gridWorldSize.x / 2 - Vector3.up * gridWorldSize.y / 2 + new Vector3(nodeRadius / 2, nodeRadius / 2);
        CreateGrid();
    }

    /// <summary>
    /// Rebuilt every frame. It reclassifies every cell and regenerates the whole mesh, replacing the
    /// previous one.
    /// </summary>
    private void updateGrid()
    {
        bool unitInWall = false;
        foreach (NodeMap n in grid)
        {
            // Only colliders on unwalkableMask are returned, so mUnit counts only when its
            // collider is on one of those layers.
            Collider2D[] tmpColliders = Physics2D.OverlapAreaAll(new Vector2(n.worldPosition.x - nodeRadius / 2, n.worldPosition.y - nodeRadius / 2),
                                                                    new Vector2(n.worldPosition.x + nodeRadius / 2, n.worldPosition.y + nodeRadius / 2),
                                                                    unwalkableMask);
            n.walkable = 0;
            // A cell under two or more colliders is marked 2. When the unit is one of them, it
            // overlaps a wall, and the flag recolours every drawn cell.
            if (tmpColliders.Length > 1)
            {
                n.walkable = 2;
                for (int i = 0; i < tmpColliders.Length; i++)
                {
                    if (tmpColliders[i].gameObject == mUnit.gameObject)
                    {
                        unitInWall = true;
                    }
                }
            }
            else
            {
                // A single collider marks the cell 1 only when it belongs to mUnit. A lone wall
                // leaves the cell at 0.
                for(int i = 0; i<tmpColliders.Length; i++)
                {
                    if(tmpColliders[i].gameObject == mUnit.gameObject)
                    {
                        n.walkable = tmpColliders.Length;
                    }
                }
            }
        }

        meshFill = GetComponent<MeshFilter>();
        Mesh mesh = new Mesh();
        List<Vector3> lvertices = new List<Vector3>();
        List<int> ltriangles = new List<int>();
        List<Vector2> luvs = new List<Vector2>();
        // Index of the next quad's first vertex. Each drawn cell adds four, so the third drawn
        // cell uses vertices 8 to 11.
        int cntTriangles = lvertices.Count;
        foreach (NodeMap n in grid)
        {
            if (n.walkable == 0)
                continue;
            // Corners go lower-left, upper-left, upper-right, lower-right, and the triangles 0-1-2
            // and 0-2-3 wind clockwise as seen looking along +z.
            lvertices.Add(new Vector3(n.worldPosition.x - nodeRadius / 2, n.worldPosition.y - nodeRadius / 2));
            lvertices.Add(new Vector3(n.worldPosition.x - nodeRadius / 2, n.worldPosition.y + nodeRadius / 2));
            lvertices.Add(new Vector3(n.worldPosition.x + nodeRadius / 2, n.worldPosition.y + nodeRadius / 2));
            lvertices.Add(new Vector3(n.worldPosition.x + nodeRadius / 2, n.worldPosition.y - nodeRadius / 2));

            ltriangles.Add(cntTriangles);
            ltriangles.Add(cntTriangles + 1);
            ltriangles.Add(cntTriangles + 2);

            ltriangles.Add(cntTriangles);
            ltriangles.Add(cntTriangles + 2);
            ltriangles.Add(cntTriangles + 3);

            // The UVs select a strip of the texture along x. Cells with several colliders use 0 to
            // 0.3, as does every cell while mUnit overlaps a wall. Cells holding mUnit alone use
            // the middle third.
            if ((n.walkable == 2) || unitInWall)
            {
                luvs.Add(new Vector2(0f, 0f));
                luvs.Add(new Vector2(0f, 1f));
                luvs.Add(new Vector2(0.3f, 1f));
                luvs.Add(new Vector2(0.3f, 0f));
            }
            else if (n.walkable == 0)
            {
                luvs.Add(new Vector2(2f / 3f, 0f));
                luvs.Add(new Vector2(2f / 3f, 1f));
                luvs.Add(new Vector2(1f, 1f));
                luvs.Add(new Vector2(1f, 0f));
            }
            else if (n.walkable == 1)
            {
                luvs.Add(new Vector2(.333333f, 0f));
                luvs.Add(new Vector2(.333333f, 1f));
                luvs.Add(new Vector2(2f / 3f, 1f));
                luvs.Add(new Vector2(2f / 3f, 0f));
            }

            cntTriangles += 4;
        }
        mesh.SetVertices(lvertices);
        mesh.SetTriangles(ltriangles, 0);
        mesh.SetUVs(0, luvs);
        // The previous frame's mesh is destroyed, as Unity does not collect meshes.
        Destroy(meshFill.mesh);
        meshFill.mesh = mesh;
    }


    void CreateGrid()
    {
        // Cells start at 0, and updateGrid overwrites the value each frame.
        grid = new NodeMap[gridSizeX, gridSizeY];
        for (int x = 0; x < gridSizeX; x++)
        {
            for (int y = 0; y < gridSizeY; y++)
            {
                Vector3 worldPoint = worldBottomLeft + Vector3.right * (x * nodeRadius) + Vector3.up * (y * nodeRadius);
                int walkable = 0;
                grid[x, y] = new NodeMap(walkable, worldPoint, x, y);
            }
        }
    }


    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireCube(transform.position, new Vector3(gridWorldSize.x, gridWorldSize.y, 1));

        if (grid != null)
        {
        }
    }

    // Update is called once per frame
    void Update()
    {
        updateGrid();
    }
}
