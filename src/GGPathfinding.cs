/*
 * Finds grid paths with an A* search over Grid nodes, and holds 2D segment-intersection helpers
 * used for editor drawing. FindPath maps world positions to cells through Grid.NodeFromWorldPoint
 * and expands cells from Grid.GetNeighbours. It writes gCost, hCost and parent onto the grid's
 * shared Node objects, then rebuilds the route with RetracePath. findNode picks a single free cell
 * one step toward a target through Grid.getNodeBlankNew. LineIntersection, LineSegmentsCross and
 * InLineOfSight share one parametric segment test, and OnDrawGizmos1 uses them to outline box
 * colliders and show where two test segments cross.
 */
using System.Collections.Generic;
using UnityEngine;

public class GGPathfinding : MonoBehaviour {

    /// <summary>
    /// posA to posD are the endpoints of the two test segments that OnDrawGizmos1 draws in red and
    /// green and then intersects.
    /// </summary>
    Transform posA;
    Transform posB;

    Transform posC;
    Transform posD;
    BoxCollider2D[] lstCollider;
    void Awake () {
    }
 
	// Update is called once per frame
	void Update () {
        
	}
    /// <summary>
    /// Intersects a segment with the top, left, right and bottom edges of an axis-aligned rect, in
    /// that order, and joins the hits, so the result holds zero to four points. A segment through a
    /// corner can report that corner once for each edge meeting there.
    /// </summary>
    public Vector3[] LineInterRect(Vector3 line1V1, Vector3 line1V2, Rect rect)
    {
        Vector3[] rectPosition = new Vector3[4];
        rectPosition[0] = new Vector3(rect.xMin, rect.yMax, 0f);
        rectPosition[1] = new Vector3(rect.xMax, rect.yMax, 0f);
        rectPosition[2] = new Vector3(rect.xMin, rect.yMin, 0f);
        rectPosition[3] = new Vector3(rect.xMax, rect.yMin, 0f);

        List<Vector3> result = new List<Vector3>();
        result.AddRange(LineIntersection(line1V1, line1V2, rectPosition[0], rectPosition[1]));
        result.AddRange(LineIntersection(line1V1, line1V2, rectPosition[0], rectPosition[2]));
        result.AddRange(LineIntersection(line1V1, line1V2, rectPosition[3], rectPosition[1]));
        result.AddRange(LineIntersection(line1V1, line1V2, rectPosition[3], rectPosition[2]));

        return result.ToArray();
    }
    /// <summary>
    /// Parametric test where denominator is the 2D cross product of the two directions, number1 is
    /// the fraction along segment 1 and number2 the fraction along segment 2. A hit needs both in
    /// [0, 1], ends included. Example: (0,0)-(2,0) against (1,-1)-(1,1) gives denominator 4, both
    /// fractions 0.5, and the point (1,0). Only x and y enter the test, and the returned point
    /// takes z from segment 1.
    /// </summary>
    public Vector3[] LineIntersection(Vector3 line1V1, Vector3 line1V2, Vector3 line2V1, Vector3 line2V2)
    {
        List<Vector3> points = new List<Vector3>();
        Vector3 line1Vector = line1V2 - line1V1;
        Vector3 line2Vector = line2V2 - line2V1;

        float denominator = line1Vector.x * line2Vector.y - line1Vector.y * line2Vector.x;
        // This is an exact zero check, so collinear overlapping segments also return no point.
        if (denominator == 0)
        {
            // The lines are parallel (or close enough to it).
            return points.ToArray();
        }

        Vector3 vectorBetweenLines = line2V1 - line1V1;

        float numerator1 = vectorBetweenLines.x * line2Vector.y - vectorBetweenLines.y * line2Vector.x;
        float number1 = numerator1 / denominator;
        if (number1 < 0 || number1 > 1)
        {
            // The intersection along the segment is outside the bounds of the segment.
            return points.ToArray();
        }

        float numerator2 = vectorBetweenLines.x * line1Vector.y - vectorBetweenLines.y * line1Vector.x;
        float number2 = numerator2 / denominator;
        if (number2 < 0 || number2 > 1)
        {
            // The intersection along the segment is outside the bounds of the segment.
            return points.ToArray();
        }

        // The point is rebuilt from segment 1 alone; number2 only serves the range check.
        points.Add(line1V1 + (number1 * (line1Vector)));
        return points.ToArray();
    }
    /// <summary>
    /// Runs the same test as LineIntersection but only answers whether the segments meet. The
    /// Vector2 arguments widen to Vector3 with z = 0.
    /// </summary>
    static public bool LineSegmentsCross(Vector2 line1V1, Vector2 line1V2, Vector2 line2V1, Vector2 line2V2)
    {
        Vector3 line1Vector = line1V2 - line1V1;
        Vector3 line2Vector = line2V2 - line2V1;

        float denominator = line1Vector.x * line2Vector.y - line1Vector.y * line2Vector.x;
        if (denominator == 0)
        {
            // The lines are parallel (or close enough to it).
            return false;
        }

        Vector3 vectorBetweenLines = line2V1 - line1V1;

        float numerator1 = vectorBetweenLines.x * line2Vector.y - vectorBetweenLines.y * line2Vector.x;
        float number1 = numerator1 / denominator;
        if (number1 < 0 || number1 > 1)
        {
            // The intersection along the segment is outside the bounds of the segment.
            return false;
        }

        float numerator2 = vectorBetweenLines.x * line1Vector.y - vectorBetweenLines.y * line1Vector.x;
        float number2 = numerator2 / denominator;
        if (number2 < 0 || number2 > 1)
        {
            // The intersection along the segment is outside the bounds of the segment.
            return false;
        }

        return true;
    }
    /// <summary>
    /// Returns false when the segment from start to end crosses any edge of the box's rectangle,
    /// and true otherwise. A segment lying wholly inside the rectangle touches no edge, so it also
    /// returns true. The rectangle is centred on the world position of the collider offset and
    /// sized by box.size.
    /// </summary>
    bool InLineOfSight(BoxCollider2D box,Vector2 start,Vector2 end) {
        Vector2 size = box.size;
        Vector3 offset = new Vector3(box.offset.x, box.offset.y, 0);
        Vector3 newOffset = box.transform.TransformPoint(box.offset);
        Rect rect = new Rect(0, 0, size.x, size.y);
        rect.center = new Vector2(newOffset.x, newOffset.y);
        // Corners run clockwise from top-left so that i and (i+1)%4 always form one edge.
        Vector3[] rectPosition = new Vector3[4];
        rectPosition[0] = new Vector3(rect.xMin, rect.yMax, 0f);
        rectPosition[1] = new Vector3(rect.xMax, rect.yMax, 0f);
        rectPosition[2] = new Vector3(rect.xMax, rect.yMin, 0f);
        rectPosition[3] = new Vector3(rect.xMin, rect.yMin, 0f);
        Debug.Log(start+" "+end);
        for(int i=0;i<rectPosition.Length;i++) {
            int length = rectPosition.Length;
            if(LineSegmentsCross(start,end,rectPosition[i],rectPosition[(i+1)%length])) {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Gathers every child BoxCollider2D, draws a small blue cube on each corner and builds the
    /// four edges of each box as Line objects. It then draws the posA-posB and posC-posD segments
    /// and marks their intersection with a cube when there is one.
    /// </summary>
    void OnDrawGizmos1() {

        lstCollider = GetComponentsInChildren<BoxCollider2D>();
        List<Line> lines = new List<Line>();
        List<Vector3> points = new List<Vector3>();
        foreach (BoxCollider2D box in lstCollider)
        {
            Vector2 size = box.size;
            Vector3 offset = new Vector3(box.offset.x, box.offset.y, 0);
            Vector3 newOffset = box.transform.TransformPoint(box.offset);
            Rect rect = new Rect(0, 0, size.x, size.y);
            rect.center = new Vector2(newOffset.x,newOffset.y);
            Vector3[] rectPosition = new Vector3[4];
            rectPosition[0] = new Vector3(rect.xMin,rect.yMax,0);
            rectPosition[1] = new Vector3(rect.xMax, rect.yMax, 0);
            rectPosition[2] = new Vector3(rect.xMax, rect.yMin, 0);
            rectPosition[3] = new Vector3(rect.xMin, rect.yMin, 0);
            points.AddRange(rectPosition);
            for (int i = 0; i < rectPosition.Length;  i++)
            {
                Line line = new Line();
                line.pos1 = rectPosition[i];
                // Wraps the last corner back to the first to close the outline.
                int poss = (i == rectPosition.Length - 1 ? 0 : i + 1);
                line.pos2 = rectPosition[poss];
                lines.Add(line);

            }
        }
        Gizmos.color = Color.blue;
        for (int i = 0; i < points.Count; i++)
        {
            Gizmos.DrawCube(points[i], Vector3.one * 0.1f);
        }
        for (int i = 0; i < lines.Count; i++)
        {
            foreach (BoxCollider2D box in lstCollider)
            {
                if (InLineOfSight(box, lines[i].pos1, lines[i].pos2))
                {
                    Line line = new Line();
                    lines.Add(line);
                } else
                {
                    break;
                }
            }
        }
        
        Gizmos.color = Color.red;
        Gizmos.color = Color.red;
        Gizmos.DrawLine(posA.transform.position, posB.transform.position);
        Gizmos.color = Color.green;
        Gizmos.DrawLine(posC.transform.position, posD.transform.position);
        Vector3[] intersect = LineIntersection(posA.position, posB.position, posC.position, posD.position);
        if (intersect.Length > 0) {
            Gizmos.color = Color.blue;
                Gizmos.DrawCube(intersect[0], Vector3.one);
        }

    }
    /// <summary>
    /// Turns the grid difference into a step of -1, 0 or +1 per axis and lets the grid choose a
    /// free cell in that direction. Example: start (3,7) and target (5,4) give blinkX = +1 and
    /// blinkY = -1.
    /// </summary>
    public Node findNode(Grid grid, Node startPos, Node targetNode, List<Node> lockNode) {
        int blinkX = 0;
        int blinkY = 0;
        
        if (startPos.gridX != targetNode.gridX)
        {
            if (startPos.gridX > targetNode.gridX)
            {
                blinkX = -1;
            } else
            {
                blinkX = +1;
            }
        }
        if (startPos.gridY != targetNode.gridY)
        {
            if (startPos.gridY > targetNode.gridY)
            {
                blinkY = -1;
            }
            else
            {
                blinkY = +1;
            }
        }
        return grid.getNodeBlankNew(startPos, blinkX, blinkY, lockNode);
        
        
        
        
    }
    /// <summary>
    /// On each pass, takes the open node with the lowest fCost (ties go to the lower hCost), closes
    /// it and relaxes its walkable neighbours. Costs and parents stay on the grid's Node objects
    /// after the call, and Grid.clear zeroes them.
    /// </summary>
    public List<Node> FindPath(Grid grid, Vector3 startPos, Vector3 targetPos)
    {

        Node startNode = grid.NodeFromWorldPoint(startPos);
        Node targetNode = grid.NodeFromWorldPoint(targetPos);
        
        
        List<Node> openSet = new List<Node>();
        HashSet<Node> closedSet = new HashSet<Node>();
        openSet.Add(startNode);

        List<Node> pathFalse = new List<Node>();
       
        float timeRun = Time.realtimeSinceStartup;
        while (openSet.Count > 0)
        {
            // Gives up after five seconds of real time and returns the same empty list as when no
            // path exists.
            if (Time.realtimeSinceStartup - timeRun > 5) {
                return pathFalse;
            }
            Node node = openSet[0];
            for (int i = 1; i < openSet.Count; i++)
            {
                if (openSet[i].fCost < node.fCost || openSet[i].fCost == node.fCost && openSet[i].hCost < node.hCost)
                {
                    node = openSet[i];
                }

            }
            
            openSet.Remove(node);
            closedSet.Add(node);

            if (node == targetNode)
            {
                
                return RetracePath(startNode, targetNode);
            }

            foreach (Node neighbour in grid.GetNeighbours(node))
            {
                if (!neighbour.walkable || closedSet.Contains(neighbour))
                {
                    continue;
                }
                int newMovementCostToNeighbour = node.gCost + GetDistance(node, neighbour);
                // A neighbour is updated when the new route is cheaper or when it is not yet open.
                // In the second case any gCost left over from earlier is overwritten.
                if (newMovementCostToNeighbour < neighbour.gCost || !openSet.Contains(neighbour))
                {
                    neighbour.gCost = newMovementCostToNeighbour;
                    neighbour.hCost = GetDistance(neighbour, targetNode);
                    neighbour.parent = node;
                   
                    if (!openSet.Contains(neighbour))
                        openSet.Add(neighbour);
                }
            }
        }
        return pathFalse;
    }

    /// <summary>
    /// Follows parent links back from the end node, which is included while the start node is left
    /// out. Reversing makes the first element the first step. When start and end are the same node,
    /// the list is empty.
    /// </summary>
    List<Node> RetracePath(Node startNode, Node endNode)
    {
        List<Node> path = new List<Node>();
        Node currentNode = endNode;

        while (currentNode != startNode)
        {
            path.Add(currentNode);
            currentNode = currentNode.parent;
        }
        path.Reverse();
        return path;
    }

    /// <summary>
    /// Octile distance in tenths, at 14 per diagonal step and 10 per straight step. Example: dx = 5
    /// and dy = 2 give 14*2 + 10*3 = 58.
    /// </summary>
    int GetDistance(Node nodeA, Node nodeB)
    {
        int dstX = Mathf.Abs(nodeA.gridX - nodeB.gridX);
        int dstY = Mathf.Abs(nodeA.gridY - nodeB.gridY);

        if (dstX > dstY)
            return 14 * dstY + 10 * (dstX - dstY);
        return 14 * dstX + 10 * (dstY - dstX);
    }
}
