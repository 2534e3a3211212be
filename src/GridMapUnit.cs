/*
 * Builds a mesh with one square per walkable node of the assigned map, using the map's nodeRadius
 * as the square's side. genMap has to be called explicitly, because Start and Update do nothing.
 * Each call replaces the MeshFilter's mesh.
 */
using System.Collections.Generic;
using UnityEngine;

public class GridMapUnit : MonoBehaviour
{
    private MeshFilter meshFill;
    public Grid map;

    public void genMap()
    {
        float radius = map.nodeRadius;
        meshFill = GetComponent<MeshFilter>();
        Mesh mesh = new Mesh();
        List<Vector3> lvertices = new List<Vector3>();
        List<int> ltriangles = new List<int>();
        List<Vector2> luvs = new List<Vector2>();
        // Base vertex index of the next square, which grows by four per drawn node.
        int cntTriangles = lvertices.Count;
        foreach (Node n in map.grid)
        {
            if(!n.walkable)
                continue;
            // Corners and the triangles 0-1-2 and 0-2-3 follow the same order as GridMap.
            lvertices.Add(new Vector3(n.worldPosition.x - radius / 2, n.worldPosition.y - radius / 2));
            lvertices.Add(new Vector3(n.worldPosition.x - radius / 2, n.worldPosition.y + radius / 2));
            lvertices.Add(new Vector3(n.worldPosition.x + radius / 2, n.worldPosition.y + radius / 2));
            lvertices.Add(new Vector3(n.worldPosition.x + radius / 2, n.worldPosition.y - radius / 2));

            ltriangles.Add(cntTriangles);
            ltriangles.Add(cntTriangles + 1);
            ltriangles.Add(cntTriangles + 2);

            ltriangles.Add(cntTriangles);
            ltriangles.Add(cntTriangles + 2);
            ltriangles.Add(cntTriangles + 3);

            // Every node that gets here is walkable, so each one takes the texture strip from x 0
            // to 0.3.
            if (n.walkable)
            {
                luvs.Add(new Vector2(0f, 0f));
                luvs.Add(new Vector2(0f, 1f));
                luvs.Add(new Vector2(.3f, 1f));
                luvs.Add(new Vector2(.3f, 0f));
            }

            cntTriangles += 4;
        }
        mesh.SetVertices(lvertices);
        mesh.SetTriangles(ltriangles, 0);
        mesh.SetUVs(0, luvs);
        meshFill.mesh = mesh;
    }
    // Use this for initialization
    void Start()
    {

    }

    void Update()
    {
    }
}
