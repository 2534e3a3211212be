/*
 * Builds a rectangular array of Node cells centred on the object and answers cell queries for
 * pathfinding. NodeFromWorldPoint maps a world position to a cell, and GetNeighbours returns the
 * surrounding cells. getNodeBlankNew, with its fallback getNodeBlank, picks a free cell one step
 * away from a node while avoiding cells in a lock list. Awake sizes the array and creates every
 * node as walkable; setNode changes walkability afterwards. clear wipes the search costs and
 * parents that the A* search leaves on the nodes, and OnDrawGizmos draws the cells and the path
 * list when debug is on.
 */
using System.Collections.Generic;
using UnityEngine;

public class Grid : MonoBehaviour
{
    public LayerMask unwalkableMask;
    public Vector2 gridWorldSize;
    public float nodeRadius;
    public Node[,] grid;
    public bool debug;
    /// <summary>
    /// These are the cell counts per axis, set in Awake; every bounds check below uses them.
    /// </summary>
    int gridSizeX, gridSizeY;
    void Awake()
    {
        // nodeRadius acts as the spacing between cell centres, so the count is the world size
        // divided by it. Example: width 10 and nodeRadius 0.5 give 20 columns.
        gridSizeX = Mathf.RoundToInt(gridWorldSize.x / (nodeRadius));
        gridSizeY = Mathf.RoundToInt(gridWorldSize.y / (nodeRadius));
        CreateGrid();
    }
    /// <summary>
    /// Resets only the search state, leaving walkable as it is.
    /// </summary>
    public void clear() {
        for(int i=0;i<gridSizeX;i++) {
            for (int j = 0; j<gridSizeY;j++) {
                grid[i, j].parent = null;
                grid[i, j].hCost = 0;
                grid[i, j].gCost = 0;
            } 
        }
    }
    public void setNode(int gridX, int gridY, bool walkable)
    {
        
        grid[gridX, gridY].walkable = walkable;
    }
    /// <summary>
    /// Looks for a free cell near the cell one step from startNode in direction (blinkX, blinkY). A
    /// cell is free when it is walkable and matches no lockNode entry by grid coordinates. Scanning
    /// runs only while that step cell is blocked. Once the scan ends, or when the step cell is
    /// walkable to begin with, the answer comes from getNodeBlank, whose first choice is the step
    /// cell itself.
    /// </summary>
    public Node getNodeBlankNew(Node startNode, int blinkX,  int blinkY, List<Node> lockNode) {
        // Vertical step: scans the target row sideways, trying offset +poss and then -poss, with
        // poss growing by one each round. The scan stops as soon as +poss leaves the right edge.
        if(blinkX == 0){
            
            int poss = 0;

            Node nodeNew = grid[startNode.gridX + blinkX, startNode.gridY + blinkY];
            while (!nodeNew.walkable)
            {
                poss += 1;
                if (startNode.gridX + blinkX + poss < gridSizeX)
                {
                    nodeNew = grid[startNode.gridX + blinkX + poss, startNode.gridY + blinkY];
                } else
                {
                    break;
                }

                
                if (nodeNew.walkable)
                {
                    bool locked = false;
                    foreach (Node item in lockNode)
                    {
                        if (nodeNew.gridX == item.gridX && nodeNew.gridY == item.gridY)
                        {
                            locked = true;
                            break;
                        }
                    }
                    if (!locked)
                    {
                        return nodeNew;
                    }
                    else
                    {
                        // Putting the blocked step cell back keeps the while condition true, so a
                        // locked cell makes the search widen instead of ending.
                        nodeNew = grid[startNode.gridX + blinkX, startNode.gridY + blinkY];
                    }
                }
                if (!nodeNew.walkable)
                {
                    if (startNode.gridX + blinkX + poss * -1 >= 0)
                    {
                        nodeNew = grid[startNode.gridX + blinkX + poss*-1, startNode.gridY + blinkY];
                    }
                }
                if (nodeNew.walkable)
                {
                    bool locked = false;
                    foreach (Node item in lockNode)
                    {
                        if (nodeNew.gridX == item.gridX && nodeNew.gridY == item.gridY)
                        {
                            locked = true;
                            break;
                        }
                    }
                    if (!locked)
                    {
                        return nodeNew;
                    }
                    else
                    {
                        nodeNew = grid[startNode.gridX + blinkX, startNode.gridY + blinkY];
                    }
                }
            }
        } else if(blinkY == 0)
        {
            // Horizontal step: runs the same scan turned ninety degrees, moving up and down the
            // target column. It stops once +poss passes the top edge.
            int poss = 0;

            Node nodeNew = grid[startNode.gridX + blinkX, startNode.gridY + blinkY];
            while (!nodeNew.walkable)
            {
                poss += 1;
                if (startNode.gridY + blinkY + poss < gridSizeY)
                {
                    nodeNew = grid[startNode.gridX + blinkX, startNode.gridY + blinkY + poss];
                } else
                {
                    break;
                }


                if (nodeNew.walkable)
                {
                    bool locked = false;
                    foreach (Node item in lockNode)
                    {
                        if (nodeNew.gridX == item.gridX && nodeNew.gridY == item.gridY)
                        {
                            locked = true;
                            break;
                        }
                    }
                    if (!locked)
                    {
                        return nodeNew;
                    }
                    else
                    {
                        nodeNew = grid[startNode.gridX + blinkX, startNode.gridY + blinkY];
                    }
                }
                if (!nodeNew.walkable)
                {
                    if (startNode.gridY + blinkY + poss * -1 >= 0)
                    {
                        nodeNew = grid[startNode.gridX + blinkX, startNode.gridY + blinkY + poss * -1];
                    }
                }
                if (nodeNew.walkable)
                {
                    bool locked = false;
                    foreach (Node item in lockNode)
                    {
                        if (nodeNew.gridX == item.gridX && nodeNew.gridY == item.gridY)
                        {
                            locked = true;
                            break;
                        }
                    }
                    if (!locked)
                    {
                        return nodeNew;
                    }
                    else
                    {
                        nodeNew = grid[startNode.gridX + blinkX, startNode.gridY + blinkY];
                    }
                }
            }
        } else
        {
            // Diagonal step: pos2 walks the target column and pos1 the target row, both back
            // toward startNode's side. Example: start (5,5) with step (1,1) tries (6,5) and (5,6),
            // then (6,4) and (4,6). The loop ends once both offsets have left the grid.
            int pos1 = 0;
            int pos2 = 0;

            Node nodeNew = grid[startNode.gridX + blinkX, startNode.gridY + blinkY];
            bool nextRow = false;
            bool nextCol = false;
            while (!nodeNew.walkable)
            {
                if (nextCol && nextRow) {
                    break;
                }
                if(blinkX < 0) {
                    pos1++;
                } else
                {
                    pos1--;
                }
                if (blinkY < 0)
                {
                    pos2++;
                }
                else
                {
                    pos2--;
                }
                if (startNode.gridY + blinkY + pos2 < gridSizeY && startNode.gridY + blinkY + pos2 >=0)
                {
                    nodeNew = grid[startNode.gridX + blinkX, startNode.gridY + blinkY + pos2];
                } else
                {
                    nextRow = true;
                }
                if(nodeNew.walkable) {
                    bool locked = false;
                    foreach (Node item in lockNode)
                    {
                        if (nodeNew.gridX == item.gridX && nodeNew.gridY == item.gridY)
                        {
                            locked = true;
                            break;
                        }
                    }
                    if (!locked)
                    {
                        return nodeNew;
                    }
                    else
                    {
                        nodeNew = grid[startNode.gridX + blinkX, startNode.gridY + blinkY];
                    }
                }
                

                if (!nodeNew.walkable)
                {
                    if (startNode.gridX + blinkX + pos1 < gridSizeX && startNode.gridX + blinkX + pos1 >= 0)
                    {
                        nodeNew = grid[startNode.gridX + blinkX + pos1, startNode.gridY + blinkY];
                    } else
                    {
                        nextCol = true;
                    }
                }
                if (nodeNew.walkable)
                {
                    bool locked = false;
                    foreach (Node item in lockNode)
                    {
                        if (nodeNew.gridX == item.gridX && nodeNew.gridY == item.gridY)
                        {
                            locked = true;
                            break;
                        }
                    }
                    if (!locked)
                    {
                        return nodeNew;
                    }
                    else
                    {
                        nodeNew = grid[startNode.gridX + blinkX, startNode.gridY + blinkY];
                    }
                }
            }
        }
        // This is the fallback when no scan finds a free cell, and the normal route when the step
        // cell is walkable.
        return getNodeBlank(startNode, blinkX, blinkY, lockNode);
        
    }
    /// <summary>
    /// Tries the eight neighbours of startNode in a fixed order and returns the first one that is
    /// inside the grid, walkable and not in lockNode. When none qualifies, it returns startNode
    /// itself.
    /// </summary>
    public Node getNodeBlank(Node startNode, int blinkX, int blinkY,List<Node> lockNode) {

        // The default order, used for step (1,0) and for any pair not matched below.
        int[] arrX = new int[] { 1, 1, 1, 0, 0, -1, -1, -1 };
        int[] arrY = new int[] { 0, 1, -1, 1, -1, 1, -1, 0 };

      

        // Each table starts with the step direction, moves through cells turned progressively
        // further from it, and ends with the opposite cell. For example, step (1,-1) tries (1,-1)
        // first and (-1,1) last.
        if (blinkX == 1 && blinkY == -1)
        {
            arrX = new int[] { 1, 0, 1, -1, 1,0, -1,-1 };
            arrY = new int[] { -1, -1, 0, -1, 1, 1, 0, 1 };
        }
        else if (blinkX == 0 && blinkY == -1)
        {
            arrX = new int[] {0, -1, 1,-1, 1, -1, 1, 0 };
            arrY = new int[] {-1, -1,-1, 0, 0, 1, 1, 1 };
        }
        else if (blinkX == -1 && blinkY == -1)
        {
            arrX = new int[] { -1, 0, -1, 1, -1, 1, 0, 1 };

            arrY = new int[] { -1, -1, 0, -1, 1, 0, 1, 1 };
        }
        else if (blinkX == -1 && blinkY == 0)
        {
            arrX = new int[] { -1, -1, -1, 0, 0, 1, 1, 1 };

            arrY = new int[] { 0, -1, 1, -1, 1, -1, 1, 0 };
        }
        else if (blinkX == -1 && blinkY == 1)
        {
            arrX = new int[] { -1, -1, 0, -1, 1, 0, 1, 1 };

            arrY = new int[] { 1,0, 1, -1, 1, -1, 0, -1 };
        }
        else if (blinkX == 0 && blinkY == 1)
        {
            arrX = new int[] { 0,-1,1, -1, 1, -1, 1, 0 

            };

            arrY = new int[] { 1, 1, 1, 0, 0, -1, -1, -1 };
        }
        else if (blinkX == 1 && blinkY == 1)
        {
            arrX = new int[] { 1,1,0, -1, 1, -1, 0, -1 };

            arrY = new int[] { 1, 0, 1, 1, -1, 0, -1, -1 };
        }

        for (int i = 0; i < 8; i++)
        {
            int gridX = startNode.gridX + arrX[i];
            int gridY = startNode.gridY + arrY[i];
            if (gridX >= 0 && gridX < gridSizeX && gridY >= 0 && gridY < gridSizeY && grid[gridX, gridY].walkable)
            {


                bool locked = false;
                foreach (Node item in lockNode)
                {
                    // Lock entries are matched by grid coordinates, not by reference.
                    if (grid[gridX, gridY].gridX == item.gridX && grid[gridX, gridY].gridY == item.gridY)
                    {
                        locked = true;
                        break;
                    }
                }
                if (!locked)
                {
                    return grid[gridX, gridY];
                }
            }
        }
        return startNode;
    }
    /// <summary>
    /// Cell centres start half a spacing in from the bottom-left corner of the world area and step
    /// by nodeRadius. Example: position (0,0), size 10x10 and nodeRadius 0.5 put cell (0,0) at
    /// (-4.75,-4.75) and cell (19,19) at (4.75,4.75).
    /// </summary>
    void CreateGrid()
    {
        grid = new Node[gridSizeX, gridSizeY];
        Vector3 worldBottomLeft = transform.position - Vector3.right * gridWorldSize.x / 2 - Vector3.up * gridWorldSize.y / 2 + new Vector3(nodeRadius / 2, nodeRadius / 2);
        for (int x = 0; x < gridSizeX; x++)
        {
            for (int y = 0; y < gridSizeY; y++)
            {
                Vector3 worldPoint = worldBottomLeft + Vector3.right * (x * nodeRadius) + Vector3.up * (y * nodeRadius);

                // Every cell starts walkable, and setNode marks blocked cells afterwards.
                bool walkable = true;

                grid[x, y] = new Node(walkable, worldPoint, x, y);
            }
        }
    }
    /// <summary>
    /// Returns up to eight in-bounds cells around node, diagonals included, without checking
    /// walkability; FindPath does that filtering.
    /// </summary>
    public List<Node> GetNeighbours(Node node)
    {
        List<Node> neighbours = new List<Node>();

        for (int x = -1; x <= 1; x++)
        {
            for (int y = -1; y <= 1; y++)
            {
                if (x == 0 && y == 0)
                    continue;

                int checkX = node.gridX + x;
                int checkY = node.gridY + y;

                if (checkX >= 0 && checkX < gridSizeX && checkY >= 0 && checkY < gridSizeY)
                {
                    neighbours.Add(grid[checkX, checkY]);
                }
            }
        }
        return neighbours;
    }
    /// <summary>
    /// Converts a world position to fractions of the world size measured from the world origin. It
    /// clamps them to [0,1], so outside points land on edge cells, then rounds to an index.
    /// Example: x = 2, width 10 and 20 columns give (2+5)/10 = 0.7, then 19*0.7 = 13.3, so column
    /// 13.
    /// </summary>
    public Node NodeFromWorldPoint(Vector3 worldPosition)
    {
        float percentX = (worldPosition.x + gridWorldSize.x / 2) / gridWorldSize.x;
        float percentY = (worldPosition.y + gridWorldSize.y / 2) / gridWorldSize.y;

        percentX = Mathf.Clamp01(percentX);
        percentY = Mathf.Clamp01(percentY);

        int x = Mathf.RoundToInt((gridSizeX - 1) * percentX);
        int y = Mathf.RoundToInt((gridSizeY - 1) * percentY);
        return grid[x, y];
    }

    /// <summary>
    /// Cells listed here are drawn black by OnDrawGizmos.
    /// </summary>
    public List<Node> path;

    void OnDrawGizmos()
    {
        if (debug)
        {
            Gizmos.DrawWireCube(transform.position, new Vector3(gridWorldSize.x, gridWorldSize.y, 1));

            if (grid != null)
            {

                foreach (Node n in grid)
                {
                    Gizmos.color = (n.walkable) ? Color.white : Color.red;
                    if (path != null)
                        if (path.Contains(n))
                        {
                            Gizmos.color = Color.black;
                        }
                    // Cubes are drawn slightly smaller than the spacing so neighbouring cells stay
                    // visually apart.
                    Gizmos.DrawCube(n.worldPosition, Vector3.one * (nodeRadius - .01f));
                }
            }
        }
    }
}
