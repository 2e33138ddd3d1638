using UnityEngine;

/* Static class with helpers for quadratic Bezier curves */
public static class QuadBez
{
	/* function to interpolate a point on a quadratic Bezier curve
	 * according to a float t between 0 and 1.
	 */
	 
	public static Vector3 Interp(Vector3 st, Vector3 en, Vector3 ctrl, float t) {
		float rt = 1f-t;
		// Bernstein form; at t=0.5 the weights are 0.25 on st, 0.5 on ctrl and 0.25 on en.
		return rt*rt*st + 2f*rt*t*ctrl + t*t*en;
	}
	
	/* function to obtain the velocity on a quadratic Bezier curve
	 * according to a float t between 0 and 1.
	 */
	public static Vector3 Velocity(Vector3 st, Vector3 en, Vector3 ctrl, float t) {
		// Derivative of Interp in t. At t=0 it is 2*(ctrl-st), and at t=1 it is 2*(en-ctrl).
		return ( 2f*st - 4f*ctrl + 2f*en )*t + 2f*ctrl - 2f*st;
	}
	
	/* Isolated function to draw a gizmo path of a quadratic Bezier curve */
	public static void GizmoDraw(Vector3 st, Vector3 en, Vector3 ctrl, float t) {
		Gizmos.color = Color.red;
		Gizmos.DrawLine( st, ctrl );
		Gizmos.DrawLine( ctrl, en );

		Gizmos.color = Color.white;
		Vector3 prevP = st;
		// Twenty chords, from t=0.05 up to t=1, starting at st.
		for ( int i=1; i<=20; i++ ) {
			float newI = i/20f;
			Vector3 newP = Interp( st, en, ctrl, newI );
			Gizmos.DrawLine( newP, prevP );
			prevP = newP;
		}
		Gizmos.color = Color.blue;
		Vector3 dp = Interp( st, en, ctrl, t );
		Gizmos.DrawLine( dp, dp + Velocity( st, en, ctrl, t ) );
	}
}
