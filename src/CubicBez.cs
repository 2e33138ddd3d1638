using UnityEngine;

/* Static class with helpers for cubic Bezier curves */
public static class CubicBez
{
	/* function to interpolate a point on a cubic Bezier curve
	 * according to a float t between 0 and 1
	 */
	public static Vector3 Interp(Vector3 st, Vector3 en, Vector3 ctrl1, Vector3 ctrl2, float t) {
		float rt = 1f-t;
		// At t=0.5 the weights are 1/8, 3/8, 3/8 and 1/8, which sum to 1.
		return rt*rt*rt*st + 3f*rt*rt*t*ctrl1 + 3f*rt*t*t*ctrl2 + t*t*t*en;
	}
	
	/* function to obtain the velocity on a cubic Bezier curve
	 * according to a float t between 0 and 1
	 */
	public static Vector3 Velocity(Vector3 st, Vector3 en, Vector3 ctrl1, Vector3 ctrl2, float t) {
		// Derivative of Interp in t. At t=0 it is 3*(ctrl1-st), and at t=1 it is 3*(en-ctrl2).
		return (-3f*st + 9f*ctrl1 - 9f*ctrl2 + 3f*en) * t*t
			+ (6f*st - 12f*ctrl1 + 6f*ctrl2) * t
			+ (-3f*st + 3f*ctrl1);
	}
	
	/* Isolated function to draw a gizmo path of a cubic Bezier curve */
	public static void GizmoDraw(Vector3 st, Vector3 en, Vector3 ctrl1, Vector3 ctrl2, float t) {
		Gizmos.color = Color.red;
		// The red lines are the two handles, st to ctrl1 and ctrl2 to en.
		Gizmos.DrawLine( st, ctrl1 );
		Gizmos.DrawLine( ctrl2, en );

		Gizmos.color = Color.white;
		Vector3 prevP = st;
		for ( int i=1; i<=20; i++ ) {
			float newI = i/20f;
			Vector3 newP = Interp( st, en, ctrl1, ctrl2, newI );
			Gizmos.DrawLine( newP, prevP );
			prevP = newP;
		}
		Gizmos.color = Color.blue;
		Vector3 dp = Interp( st, en, ctrl1, ctrl2, t );
		Gizmos.DrawLine( dp, dp + Velocity( st, en, ctrl1, ctrl2, t ) );	
	}
}
