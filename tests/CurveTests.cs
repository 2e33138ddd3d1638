/*
 * Checks the three curve helpers against hand-computed points, all built from one square of points
 * with corners at 0 and 4. QuadBez and CubicBez are each tested at both ends and at the midpoint,
 * and for their velocity at both ends. CRSpline is tested on where it passes, on its tangent, and
 * on its constant-speed variant at both ends.
 */
using UnityEngine;
using Xunit;

// The engine stand-in is static, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class CurveTests {
	static readonly Vector3 st = new Vector3 (0, 0, 0), en = new Vector3 (4, 0, 0), a = new Vector3 (0, 4, 0), b = new Vector3 (4, 4, 0);

	/// <summary>
	/// Compares by distance rather than exact equality, so float rounding in the curve formulas
	/// stays inside the 1e-4 tolerance.
	/// </summary>
	static void Near (Vector3 expected, Vector3 actual) {
		Assert.True ((expected - actual).magnitude < 1e-4f, "expected " + expected + " but got " + actual);
	}

	[Fact]
	public void QuadBezRunsFromStartToEndPulledByTheControl () {
		Near (st, QuadBez.Interp (st, en, a, 0));
		Near (en, QuadBez.Interp (st, en, a, 1));
		// Midpoint is 0.25*st + 0.5*a + 0.25*en = (1,2,0). The end velocities are 2(a-st) and
		// 2(en-a).
		Near (new Vector3 (1, 2, 0), QuadBez.Interp (st, en, a, 0.5f));
		Near (new Vector3 (0, 8, 0), QuadBez.Velocity (st, en, a, 0));
		Near (new Vector3 (8, -8, 0), QuadBez.Velocity (st, en, a, 1));
	}

	[Fact]
	public void CubicBezRunsFromStartToEndPulledByBothControls () {
		Near (st, CubicBez.Interp (st, en, a, b, 0));
		Near (en, CubicBez.Interp (st, en, a, b, 1));
		// Midpoint is 0.125*st + 0.375*a + 0.375*b + 0.125*en = (2,3,0). The end velocities are
		// 3(a-st) and 3(en-b).
		Near (new Vector3 (2, 3, 0), CubicBez.Interp (st, en, a, b, 0.5f));
		Near (new Vector3 (0, 12, 0), CubicBez.Velocity (st, en, a, b, 0));
		Near (new Vector3 (0, -12, 0), CubicBez.Velocity (st, en, a, b, 1));
	}

	[Fact]
	public void CRSplineRunsThroughTheInnerPoints () {
		Vector3[] pts = { new Vector3 (0, 0, 0), new Vector3 (1, 0, 0), new Vector3 (2, 2, 0), new Vector3 (3, 2, 0), new Vector3 (4, 0, 0) };
		Near (pts [1], CRSpline.Interp (pts, 0));
		Near (pts [2], CRSpline.Interp (pts, 0.5f));
		Near (pts [3], CRSpline.Interp (pts, 1));
		// (1,1,0) is half of pts[2]-pts[0] and also half of pts[3]-pts[1], so these expected
		// values carry no scaling by the number of sections.
		Near (new Vector3 (1, 1, 0), CRSpline.Velocity (pts, 0));
		Near (new Vector3 (1, 1, 0), CRSpline.Velocity (pts, 0.5f));
		Near (pts [1], CRSpline.InterpConstantSpeed (pts, 0));
		Near (pts [3], CRSpline.InterpConstantSpeed (pts, 1));
	}
}
