/*
 * Each frame, casts a line between two transforms against the unwalkable layers and keeps every
 * hit, then runs an ellipse collision test on both positions. The editor gizmo reads the stored
 * hits from the latest Update to mark each hit box's corners, and draws the segment between the
 * transforms.
 */
using UnityEngine;
using System.Collections.Generic;
using weldarel.model;

public class MapCollider : MonoBehaviour {
	public Transform tran1,tran2;
	public LayerMask unwalkableMask;
	RaycastHit2D[] col;

	EllipseCollision test = new EllipseCollision(10);
	// Use this for initialization
	void Start () {

	}
	
	void Update()
	{
		Vector2 from = new Vector2 (tran1.position.x, tran1.position.y);
		Vector2 to = new Vector2 (tran2.position.x, tran2.position.y);
		// LinecastAll returns every hit along the segment, not just the first.
		col = Physics2D.LinecastAll(from, to, unwalkableMask);

		float X = tran1.position.x;
		float Y = tran1.position.y;
		float A = 0.5f;//长轴
		float angle = 45.0f;
		// The angle is turned into radians with pi/180; with A = 0.5 and 45 degrees, B is about
		// 0.354.
		float B = A*Mathf.Cos(0.017453293f*angle);

		float x = tran2.position.x;
		float y = tran2.position.y;
		float a = 0.5f;//短轴
		float b = A*Mathf.Cos(0.017453293f*angle);
		
		if ( test.collide(X, Y, A, B, x, y, a, b) ) {
		}
	}

	void OnDrawGizmos () {

		List<Vector3> tPoints = new List<Vector3>();
		tPoints.Add(tran1.position);

		// col stays null until Update has run once, as in edit mode.
		if (col != null )
		{
			Gizmos.color = Color.red;
			for (int i = 0; i < col.Length; i++ )
			{
				// The cast expects every collider found on the mask to be a BoxCollider2D; any
				// other collider type throws here.
				BoxCollider2D c =  ( BoxCollider2D ) col[i].collider;
				Vector2 bSize = c.size;
				Vector3 center = c.transform.TransformPoint( c.offset );
				Rect rect = new Rect( 0, 0, bSize.x, bSize.y );
				rect.center = new Vector2( center.x, center.y );
				Vector3[] corners = new Vector3[] {
					new Vector3( rect.xMin, rect.yMax, 0 ),
					new Vector3( rect.xMax, rect.yMax, 0 ),
					new Vector3( rect.xMin, rect.yMin, 0 ),
					new Vector3( rect.xMax, rect.yMin, 0 )
				};
				for(int ii = 0; ii < corners.Length; ii++)
				{
					Gizmos.DrawCube( corners[ii], Vector3.one*0.1f );
				}
			}
		}
		tPoints.Add(tran2.position);
		// With only the two transforms in the list, this pair loop draws a single line.
		for (int i = 0; i < tPoints.Count-1; i++)
		{
			for( int j = i+1; j < tPoints.Count; j++ )
			{
				Gizmos.DrawLine(tPoints[i], tPoints[j]);
			}
		}
	}
}
