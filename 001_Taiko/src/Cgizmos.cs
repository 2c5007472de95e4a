/*
 * Static helpers that draw rectangles, bounds, RectTransform outlines, circle arcs and rays as
 * wire lines. Every shape is built from DrawLine, so it is drawn with the color last passed to
 * SetColor.
 */
using UnityEngine;

/// <summary>
/// gizmos描画クラス.
/// </summary>
public class Cgizmos : MonoBehaviour
{
	/// <summary>
	/// コンストラクタ.
	/// </summary>
	public Cgizmos()
	{

	}

	/// <summary>
	/// 色の設定.
	/// </summary>
	public static void SetColor( Color color )
	{
		Gizmos.color = color;
	}

	/// <summary>
	/// 矩形描画.
	/// </summary>
	public static void DrawRect( Rect rect, float z )
	{
		// The rect is laid flat at the given z, with yMax taken as the top edge, so lt and rt form
		// the upper side.
		Vector3 lt = new Vector3( rect.xMin, rect.yMax, z );
		Vector3 rt = new Vector3( rect.xMax, rect.yMax, z );
		Vector3 lb = new Vector3( rect.xMin, rect.yMin, z );
		Vector3 rb = new Vector3( rect.xMax, rect.yMin, z );

		DrawLine( lt, rt );
		DrawLine( lt, lb );
		DrawLine( lb, rb );
		DrawLine( rt, rb );
	}

	/// <summary>
	/// バウンズの矩形描画.
	/// </summary>
	public static void DrawBounds( Bounds bounds, float z )
	{
		// Only the x and y extents of the bounds are used; its depth is dropped and the outline
		// sits at the given z.
		Vector3 lt = new Vector3( bounds.min.x, bounds.max.y, z );
		Vector3 rt = new Vector3( bounds.max.x, bounds.max.y, z );
		Vector3 lb = new Vector3( bounds.min.x, bounds.min.y, z );
		Vector3 rb = new Vector3( bounds.max.x, bounds.min.y, z );

		DrawLine( lt, rt );
		DrawLine( lt, lb );
		DrawLine( lb, rb );
		DrawLine( rt, rb );
	}

	/// <summary>
	/// 矩形の描画.
	/// </summary>
	public static void DrawRectTransform( RectTransform trans )
	{
		Vector3[] corners = new Vector3[ 4 ];
		// GetWorldCorners fills the array as bottom-left, top-left, top-right, bottom-right, so
		// joining neighbours and then corner 3 back to 0 closes the outline.
		trans.GetWorldCorners( corners );

		DrawLine( corners[ 0 ], corners[ 1 ] );
		DrawLine( corners[ 1 ], corners[ 2 ] );
		DrawLine( corners[ 2 ], corners[ 3 ] );
		DrawLine( corners[ 3 ], corners[ 0 ] );
	}

	/// <summary>
	/// 円の描画.
	/// </summary>
	/// <param name="center">中心点.</param>
	/// <param name="radius">半径.</param>
	/// <param name="div">分割数.</param>
	public static void DrawCircle( Vector3 center, float radius, int div, float max = 360f, float offs = 0f )
	{
		// A zero or negative division count draws nothing.
		if( div <= 0 ){
			return;
		}

		Vector3 dir = new Vector3( radius, 0f, 0f );
		// This is the angle of each segment, turned about Z from +X in the XY plane. For example,
		// max 90 and div 3 give 30-degree steps, covering offs to offs+90.
		float rot = max / div;
		for( int i=0; i<div; i++ ){
			Vector3 dir1 = Quaternion.AngleAxis( rot * i + offs, Vector3.forward ) * dir;
			Vector3 dir2 = Quaternion.AngleAxis( rot * (i + 1) + offs, Vector3.forward ) * dir;

			DrawLine( center + dir1, center + dir2 );
			// Spokes from the center at the first and last segment outline a pie slice; for a full
			// 360 circle the two spokes overlap.
			if( i == 0 ){	// 始点.
				DrawLine( center, center + dir1 );
			}
			if( i == div - 1 ){	// 終端.
				DrawLine( center, center + dir2 );
			}
		}
	}

	/// <summary>
	/// レイの描画.
	/// </summary>
	/// <param name="ray">レイ.</param>
	/// <param name="distance">一端から他端の長さ.</param>
	public static void DrawRay( Ray ray, float distance )
	{
		// GetPoint returns origin plus direction times distance.
		DrawLine( ray.origin, ray.GetPoint( distance ) );
	}

	/// <summary>
	/// 線分の描画.
	/// </summary>
	public static void DrawLine( Vector3 start, Vector3 end )
	{
		Gizmos.DrawLine( start, end );
	}
}
