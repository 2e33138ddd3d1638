using UnityEngine;

/* Static class with helpers for Catmull-Rom splines.
 *
 * An array of at least 4 points has to be passed, and the
 * interpolation will occur over the middle "segments" of the spline.
 * The segment beginning/ending is called the "proper" beginning/ending,
 * and the names 'p0, p1, p2, and p3' are used for u=0, 0+, 1-, and 1,
 * respectively.
 */
public static class CRSpline
{
	/* function to interpolate a point on a Catmull-Rom spline
	 * according to a float t between 0 and 1
	 */
	public static Vector3 Interp(Vector3[] pts, float t) {
		// Four points give one segment. With fewer than four there is no segment and indexing
		// throws.
		int numSections = pts.Length - 3;
		// The clamp keeps t=1 in the last segment. With 6 points, floor(3)=3 becomes 2, so u=1.
		int currPt = Mathf.Min( Mathf.FloorToInt(t * numSections), numSections - 1);
		// Local parameter within the segment. With 3 sections, t=0.5 gives currPt 1 and u 0.5.
		float u = t * numSections - currPt;
		Vector3 a = pts[currPt],
				b = pts[currPt + 1],
				c = pts[currPt + 2],
				d = pts[currPt + 3];
		
		// The segment runs from b (u=0) to c (u=1); a and d only shape its tangents.
		return 0.5f * (
						(-a + 3f*b - 3f*c + d) * (u*u*u) +
						(2f*a - 5f*b + 4f*c - d) * (u*u) +
						(-a + c)*u + 2f * b
					  );
	}
	
	/* function to interpolate a point on a Catmull-Rom spline
	 * according to a float t between 0 and 1, but where t corresponds
	 * to constant speed ("smooth") viewing through the curve.
	 * Trades off some initial setup time for smooth results.
	 */
	public static Vector3 InterpConstantSpeed(Vector3[] pts, float t) {
		int numSections = pts.Length - 3;
		float totalLength = 0f;
		// These are straight chord lengths between consecutive points, not arc length.
		float[] sizes = new float[pts.Length - 1];
		for (int i=0 ; i<pts.Length-1 ; i++ ) {
			float l = (pts[i+1] - pts[i]).magnitude;
			sizes[i] = l;
			totalLength += l;
		}
		
		// Walks the chords from pts[1] until t falls inside one chord's share of totalLength.
		int currPt = 1;
		float accuSum = 0f;
		double u = 0;
		do {
			double lt = accuSum / totalLength;
			double ls = (accuSum + sizes[currPt]) / totalLength;
			u = (t - lt) / (ls - lt);
			if ( u < 0 || u > 1) {
				accuSum += sizes[currPt];
				currPt++;
			} else {
				break;
			}
		} while (currPt < numSections + 1); // should not be needed, but avoid inf loop
		
		// Keeps currPt+2 inside the array when no chord matched t.
		if (currPt > numSections) currPt = numSections;
		
		// The loop can exit with u outside 0..1, so it is clamped here.
		u = Mathf.Clamp01((float)u);

		Vector3 p0 = pts[currPt-1],
				p1 = pts[currPt],
				p2 = pts[currPt+1],
				p3 = pts[currPt+2];
		
		return 0.5f * (
						(-p0 + 3f*p1 - 3f*p2 + p3) * (float)(u*u*u) +
						(2f*p0 - 5f*p1 + 4f*p2 - p3) * (float)(u*u) +
						(-p0 + p2)*(float)u + 2f * p1
					  );
	}
	
	/* function to obtain the velocity on a Catmull-Rom spline
	 * according to a float t between 0 and 1
	 */
	public static Vector3 Velocity(Vector3[] pts, float t) {
		int numSections = pts.Length - 3;
		int currPt = Mathf.Min( Mathf.FloorToInt(t * numSections), numSections - 1);
		float u = t * numSections - currPt;
		Vector3 a = pts[currPt],
				b = pts[currPt + 1],
				c = pts[currPt + 2],
				d = pts[currPt + 3];
		

		// Derivative with respect to u only. It is not multiplied by numSections, so it is per
		// segment, not per unit of t.
		return 1.5f * (-a + 3f*b -3f*c +d) * (u*u) + (2f*a - 5f*b + 4f*c - d) * u + .5f*c - .5f*a;
	}
	
	/* Isolated function to draw a gizmo path of a Catmull-Rom spline */
	public static void GizmoDraw(Vector3[] pts, float t) {
		Gizmos.color = Color.white;
		// Starts at the proper beginning, pts[1].
		Vector3 prevP = Interp(pts, 0f);
		for ( int i=1; i<=20; i++ ) {
			float newI = i/20f;
			Vector3 newP = Interp( pts, newI );
			Gizmos.DrawLine( newP, prevP );
			prevP = newP;
		}
		Gizmos.color = Color.blue;
		Vector3 dp = Interp( pts, t );
		Gizmos.DrawLine( dp, dp + Velocity( pts, t ) );
	}
}
