using UnityEngine;

/// <summary>
/// A straight line from two points, or a cubic Bezier curve from four; calculate(t) gives the
/// point at t, from the first point at 0 to the last at 1.
/// </summary>
public class BezierCurves
{
	private Vector3 p0, p1, p2, p3;

	public BezierCurves(Vector3 from, Vector3 to)
	{
		p0 = from;
		p1 = from + (to - from) / 3f;
		p2 = from + (to - from) * 2f / 3f;
		p3 = to;
	}

	public BezierCurves(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3)
	{
		this.p0 = p0;
		this.p1 = p1;
		this.p2 = p2;
		this.p3 = p3;
	}

	public Vector3 calculate(float t)
	{
		float u = 1f - t;
		return u * u * u * p0 + 3f * u * u * t * p1 + 3f * u * t * t * p2 + t * t * t * p3;
	}
}
