// Stand-in for the Spline/Easing utility plug-in: real interpolation along a point path (Bezier for 3-4 points, Catmull-Rom with chord-length constant speed beyond), easing, and stepping along it at a given speed.
using UnityEngine;

public enum EasingType
{
	Sine,
	EaseInOut,
	EaseInOutQuad,
	sine = Sine
}

public static class Spline
{
	public class Path
	{
		public Vector3[] path;

		public int Length
		{
			get { return path != null ? path.Length : 0; }
		}

		public static implicit operator Path(Vector3[] points)
		{
			return new Path { path = points };
		}
	}

	public static Vector3 InterpConstantSpeed(Path pts, float t, EasingType ease, bool easeIn, bool easeOut)
	{
		t = Ease(t, ease, easeIn, easeOut);
		Vector3[] p = pts.path;
		switch (pts.Length)
		{
			case 0:
				return Vector3.zero;
			case 1:
				return p[0];
			case 2:
				return Vector3.Lerp(p[0], p[1], t);
			case 3:
			{
				float d = 1f - t;
				return d * d * p[0] + 2f * d * t * p[1] + t * t * p[2];
			}
			case 4:
			{
				float d = 1f - t;
				return d * d * d * p[0] + 3f * d * d * t * p[1] + 3f * d * t * t * p[2] + t * t * t * p[3];
			}
			default:
				return CatmullRomConstantSpeed(p, t);
		}
	}

	public static Vector3 MoveOnPath(Path pts, Vector3 currentPosition, ref float pathPosition, ref Quaternion rotation, float maxSpeed, float smoothnessFactor, EasingType ease, bool easeIn, bool easeOut)
	{
		maxSpeed *= Time.deltaTime;
		pathPosition = Mathf.Clamp01(pathPosition);
		Vector3 goal = InterpConstantSpeed(pts, pathPosition, ease, easeIn, easeOut);
		float distance;
		while ((distance = (goal - currentPosition).magnitude) <= maxSpeed && pathPosition != 1f)
		{
			currentPosition = goal;
			maxSpeed -= distance;
			pathPosition = Mathf.Clamp01(pathPosition + 1f / smoothnessFactor);
			goal = InterpConstantSpeed(pts, pathPosition, ease, easeIn, easeOut);
		}
		if (distance != 0f)
		{
			rotation = Quaternion.LookRotation(goal - currentPosition);
			currentPosition = Vector3.MoveTowards(currentPosition, goal, maxSpeed);
		}
		return currentPosition;
	}

	private static Vector3 CatmullRomConstantSpeed(Vector3[] p, float t)
	{
		int sections = p.Length - 1;
		float[] lengths = new float[sections];
		float total = 0f;
		for (int s = 0; s < sections; s++)
		{
			lengths[s] = (p[s + 1] - p[s]).magnitude;
			total += lengths[s];
		}
		if (total <= 0f)
		{
			return p[0];
		}
		float along = t * total;
		int i = 0;
		while (i < sections - 1 && along > lengths[i])
		{
			along -= lengths[i];
			i++;
		}
		float u = lengths[i] > 0f ? Mathf.Clamp01(along / lengths[i]) : 0f;
		Vector3 a = p[Mathf.Max(i - 1, 0)];
		Vector3 b = p[i];
		Vector3 c = p[i + 1];
		Vector3 e = p[Mathf.Min(i + 2, p.Length - 1)];
		return 0.5f * ((-a + 3f * b - 3f * c + e) * (u * u * u) + (2f * a - 5f * b + 4f * c - e) * (u * u) + (c - a) * u + 2f * b);
	}

	private static float Ease(float t, EasingType ease, bool easeIn, bool easeOut)
	{
		t = Mathf.Clamp01(t);
		if (easeIn && easeOut)
		{
			return t < 0.5f ? EaseIn(2f * t, ease) / 2f : 1f - EaseIn(2f - 2f * t, ease) / 2f;
		}
		if (easeIn)
		{
			return EaseIn(t, ease);
		}
		if (easeOut)
		{
			return 1f - EaseIn(1f - t, ease);
		}
		return t;
	}

	private static float EaseIn(float t, EasingType ease)
	{
		switch (ease)
		{
			case EasingType.Sine:
				return 1f - Mathf.Cos(t * Mathf.PI * 0.5f);
			case EasingType.EaseInOutQuad:
				return t * t;
			default:
				return t * t * t;
		}
	}
}
