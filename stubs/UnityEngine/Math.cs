// Stand-in for the Unity engine (UnityEngine.dll): the value types of its math (vectors, quaternions,
// Mathf, colours, rectangles, rays, Random), written from what the game's scripts call and behaving as
// Unity's do: approximate == on vectors, Euler angles applied z, then x, then y,
// Mathf.Round rounding half to even.
using System;
using System.Globalization;

namespace UnityEngine
{
	internal static class Format
	{
		// Unity (Mono) prints a value that rounds to zero without a minus sign: "0.0", never "-0.0".
		public static string Number(float value, string format)
		{
			string text = value.ToString(format, CultureInfo.InvariantCulture);
			if (text.StartsWith("-") && text.Trim('-', '0', '.').Length == 0)
			{
				text = text.Substring(1);
			}
			return text;
		}
	}

	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2(0f, 0f); } }

		public static Vector2 operator -(Vector2 a, Vector2 b)
		{
			return new Vector2(a.x - b.x, a.y - b.y);
		}

		public static implicit operator Vector2(Vector3 v)
		{
			return new Vector2(v.x, v.y);
		}

		public static implicit operator Vector3(Vector2 v)
		{
			return new Vector3(v.x, v.y, 0f);
		}

		/// <summary>Exact, as in Unity.</summary>
		public override bool Equals(object other)
		{
			if (!(other is Vector2))
			{
				return false;
			}
			Vector2 v = (Vector2)other;
			return x.Equals(v.x) && y.Equals(v.y);
		}

		public override int GetHashCode()
		{
			return x.GetHashCode() ^ (y.GetHashCode() << 2);
		}

		public override string ToString()
		{
			return "(" + Format.Number(x, "F1") + ", " + Format.Number(y, "F1") + ")";
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public Vector3(float x, float y)
		{
			this.x = x;
			this.y = y;
			this.z = 0f;
		}

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 down { get { return new Vector3(0f, -1f, 0f); } }
		public static Vector3 left { get { return new Vector3(-1f, 0f, 0f); } }
		public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }
		public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
		public static Vector3 back { get { return new Vector3(0f, 0f, -1f); } }

		public float sqrMagnitude
		{
			get { return x * x + y * y + z * z; }
		}

		public float magnitude
		{
			get { return (float)Math.Sqrt((double)x * x + (double)y * y + (double)z * z); }
		}

		/// <summary>This vector with length 1, or zero when its length is 1e-5 or less (as in Unity).</summary>
		public Vector3 normalized
		{
			get
			{
				float mag = magnitude;
				if (mag > 1E-05f)
				{
					return this / mag;
				}
				return zero;
			}
		}

		public static float SqrMagnitude(Vector3 a)
		{
			return a.x * a.x + a.y * a.y + a.z * a.z;
		}

		public static float Dot(Vector3 lhs, Vector3 rhs)
		{
			return lhs.x * rhs.x + lhs.y * rhs.y + lhs.z * rhs.z;
		}

		/// <summary>Component-wise product.</summary>
		public static Vector3 Scale(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		}

		/// <summary>Moves current towards target by at most maxDistanceDelta, never past it.</summary>
		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 toTarget = target - current;
			float distance = toTarget.magnitude;
			if (distance <= maxDistanceDelta || distance == 0f)
			{
				return target;
			}
			return current + toTarget / distance * maxDistanceDelta;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator -(Vector3 a)
		{
			return new Vector3(-a.x, -a.y, -a.z);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 operator *(float d, Vector3 a)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 operator /(Vector3 a, float d)
		{
			return new Vector3(a.x / d, a.y / d, a.z / d);
		}

		/// <summary>Approximate, as in Unity: the squared distance is below 1e-10 (within about 1e-5).</summary>
		public static bool operator ==(Vector3 lhs, Vector3 rhs)
		{
			return SqrMagnitude(lhs - rhs) < 9.99999944E-11f;
		}

		public static bool operator !=(Vector3 lhs, Vector3 rhs)
		{
			return !(lhs == rhs);
		}

		/// <summary>Exact, as in Unity (only == is approximate).</summary>
		public override bool Equals(object other)
		{
			if (!(other is Vector3))
			{
				return false;
			}
			Vector3 v = (Vector3)other;
			return x.Equals(v.x) && y.Equals(v.y) && z.Equals(v.z);
		}

		public override int GetHashCode()
		{
			return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2);
		}

		public override string ToString()
		{
			return "(" + Format.Number(x, "F1") + ", " + Format.Number(y, "F1") + ", " + Format.Number(z, "F1") + ")";
		}
	}

	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		/// <summary>
		/// Rotation by z degrees about z, then x about x, then y about y (q = qy * qx * qz), as in Unity.
		/// </summary>
		public static Quaternion Euler(float x, float y, float z)
		{
			double hx = x * Math.PI / 360.0;
			double hy = y * Math.PI / 360.0;
			double hz = z * Math.PI / 360.0;
			double sx = Math.Sin(hx), cx = Math.Cos(hx);
			double sy = Math.Sin(hy), cy = Math.Cos(hy);
			double sz = Math.Sin(hz), cz = Math.Cos(hz);
			// (qy * qx) * qz with qx = (sx,0,0,cx), qy = (0,sy,0,cy), qz = (0,0,sz,cz), written out.
			double qx = cy * sx * cz + sy * cx * sz;
			double qy = sy * cx * cz - cy * sx * sz;
			double qz = cy * cx * sz - sy * sx * cz;
			double qw = cy * cx * cz + sy * sx * sz;
			return new Quaternion((float)qx, (float)qy, (float)qz, (float)qw);
		}

		public static Quaternion Euler(Vector3 euler)
		{
			return Euler(euler.x, euler.y, euler.z);
		}

		/// <summary>Rotation of angle degrees about axis (normalised here); identity for a zero axis.</summary>
		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			double length = Math.Sqrt((double)axis.x * axis.x + (double)axis.y * axis.y + (double)axis.z * axis.z);
			if (length < 1E-06)
			{
				return identity;
			}
			double half = angle * Math.PI / 360.0;
			double s = Math.Sin(half) / length;
			return new Quaternion((float)(axis.x * s), (float)(axis.y * s), (float)(axis.z * s), (float)Math.Cos(half));
		}

		internal static bool TryLookRotation(Vector3 forward, Vector3 upwards, out Quaternion result)
		{
			result = identity;
			double fx = forward.x, fy = forward.y, fz = forward.z;
			double mag = Math.Sqrt(fx * fx + fy * fy + fz * fz);
			if (mag < 1E-05)
			{
				return false;
			}
			fx /= mag;
			fy /= mag;
			fz /= mag;
			// x axis = up cross forward
			double rx = upwards.y * fz - upwards.z * fy;
			double ry = upwards.z * fx - upwards.x * fz;
			double rz = upwards.x * fy - upwards.y * fx;
			mag = Math.Sqrt(rx * rx + ry * ry + rz * rz);
			if (mag < 1E-05)
			{
				return false;
			}
			rx /= mag;
			ry /= mag;
			rz /= mag;
			// y axis = forward cross x axis
			double ux = fy * rz - fz * ry;
			double uy = fz * rx - fx * rz;
			double uz = fx * ry - fy * rx;
			result = FromMatrix(rx, ux, fx, ry, uy, fy, rz, uz, fz);
			return true;
		}

		/// <summary>The shortest rotation turning fromDirection onto toDirection.</summary>
		public static Quaternion FromToRotation(Vector3 fromDirection, Vector3 toDirection)
		{
			double ax = fromDirection.x, ay = fromDirection.y, az = fromDirection.z;
			double bx = toDirection.x, by = toDirection.y, bz = toDirection.z;
			double la = Math.Sqrt(ax * ax + ay * ay + az * az);
			double lb = Math.Sqrt(bx * bx + by * by + bz * bz);
			if (la < 1E-06 || lb < 1E-06)
			{
				return identity;
			}
			ax /= la;
			ay /= la;
			az /= la;
			bx /= lb;
			by /= lb;
			bz /= lb;
			double dot = ax * bx + ay * by + az * bz;
			if (dot < -0.999999)
			{
				// Opposite directions: half a turn about any axis perpendicular to from.
				double px, py, pz;
				if (Math.Abs(ax) < 0.9)
				{
					px = 0.0;
					py = az;
					pz = -ay;
				}
				else
				{
					px = -az;
					py = 0.0;
					pz = ax;
				}
				double lp = Math.Sqrt(px * px + py * py + pz * pz);
				return new Quaternion((float)(px / lp), (float)(py / lp), (float)(pz / lp), 0f);
			}
			double cx = ay * bz - az * by;
			double cy = az * bx - ax * bz;
			double cz = ax * by - ay * bx;
			double w = 1.0 + dot;
			double len = Math.Sqrt(cx * cx + cy * cy + cz * cz + w * w);
			return new Quaternion((float)(cx / len), (float)(cy / len), (float)(cz / len), (float)(w / len));
		}

		public static Quaternion Inverse(Quaternion rotation)
		{
			return new Quaternion(-rotation.x, -rotation.y, -rotation.z, rotation.w);
		}

		/// <summary>This quaternion scaled to length 1; identity when its length is almost zero.</summary>
		public Quaternion normalized
		{
			get
			{
				double len = Math.Sqrt((double)x * x + (double)y * y + (double)z * z + (double)w * w);
				if (len < 1E-05)
				{
					return identity;
				}
				return new Quaternion((float)(x / len), (float)(y / len), (float)(z / len), (float)(w / len));
			}
		}

		/// <summary>
		/// Euler angles in degrees (applied z, then x, then y), each in [0, 360) as Unity gives them.
		/// </summary>
		public Vector3 eulerAngles
		{
			get { return ToEuler(this); }
		}

		private static Vector3 ToEuler(Quaternion q)
		{
			double qx = q.x, qy = q.y, qz = q.z, qw = q.w;
			// Rotation matrix entries (row, column) of the unit quaternion.
			double m00 = 1.0 - 2.0 * (qy * qy + qz * qz);
			double m01 = 2.0 * (qx * qy - qw * qz);
			double m02 = 2.0 * (qx * qz + qw * qy);
			double m10 = 2.0 * (qx * qy + qw * qz);
			double m11 = 1.0 - 2.0 * (qx * qx + qz * qz);
			double m12 = 2.0 * (qy * qz - qw * qx);
			double m22 = 1.0 - 2.0 * (qx * qx + qy * qy);
			double ex, ey, ez;
			// The matrix is Ry * Rx * Rz: m12 = -sin(x), m02/m22 give y, m10/m11 give z.
			if (m12 > -0.9999999 && m12 < 0.9999999)
			{
				ex = Math.Asin(-m12);
				ey = Math.Atan2(m02, m22);
				ez = Math.Atan2(m10, m11);
			}
			else if (m12 <= -0.9999999)
			{
				// x = 90: only y - z is determined; z is taken as 0.
				ex = Math.PI * 0.5;
				ey = Math.Atan2(m01, m00);
				ez = 0.0;
			}
			else
			{
				// x = -90: only y + z is determined; z is taken as 0.
				ex = -Math.PI * 0.5;
				ey = Math.Atan2(-m01, m00);
				ez = 0.0;
			}
			return new Vector3(MakePositive(ex), MakePositive(ey), MakePositive(ez));
		}

		// Unity's flip: radians below -0.0001 gain a full turn, above 2 pi - 0.0001 lose one.
		private static float MakePositive(double radians)
		{
			const double negativeFlip = -0.0001;
			const double positiveFlip = Math.PI * 2.0 - 0.0001;
			if (radians < negativeFlip)
			{
				radians += Math.PI * 2.0;
			}
			else if (radians > positiveFlip)
			{
				radians -= Math.PI * 2.0;
			}
			return (float)(radians * 180.0 / Math.PI);
		}

		// Quaternion from a rotation matrix given by rows (m00 m01 m02 / m10 m11 m12 / m20 m21 m22).
		internal static Quaternion FromMatrix(double m00, double m01, double m02, double m10, double m11, double m12, double m20, double m21, double m22)
		{
			double trace = m00 + m11 + m22;
			double qx, qy, qz, qw;
			if (trace > 0.0)
			{
				double s = Math.Sqrt(trace + 1.0) * 2.0;
				qw = 0.25 * s;
				qx = (m21 - m12) / s;
				qy = (m02 - m20) / s;
				qz = (m10 - m01) / s;
			}
			else if (m00 > m11 && m00 > m22)
			{
				double s = Math.Sqrt(1.0 + m00 - m11 - m22) * 2.0;
				qw = (m21 - m12) / s;
				qx = 0.25 * s;
				qy = (m01 + m10) / s;
				qz = (m02 + m20) / s;
			}
			else if (m11 > m22)
			{
				double s = Math.Sqrt(1.0 + m11 - m00 - m22) * 2.0;
				qw = (m02 - m20) / s;
				qx = (m01 + m10) / s;
				qy = 0.25 * s;
				qz = (m12 + m21) / s;
			}
			else
			{
				double s = Math.Sqrt(1.0 + m22 - m00 - m11) * 2.0;
				qw = (m10 - m01) / s;
				qx = (m02 + m20) / s;
				qy = (m12 + m21) / s;
				qz = 0.25 * s;
			}
			double len = Math.Sqrt(qx * qx + qy * qy + qz * qz + qw * qw);
			return new Quaternion((float)(qx / len), (float)(qy / len), (float)(qz / len), (float)(qw / len));
		}

		/// <summary>Rotation matrix by rows: m[row * 3 + column].</summary>
		internal double[] ToMatrix()
		{
			double qx = x, qy = y, qz = z, qw = w;
			return new double[]
			{
				1.0 - 2.0 * (qy * qy + qz * qz), 2.0 * (qx * qy - qw * qz), 2.0 * (qx * qz + qw * qy),
				2.0 * (qx * qy + qw * qz), 1.0 - 2.0 * (qx * qx + qz * qz), 2.0 * (qy * qz - qw * qx),
				2.0 * (qx * qz - qw * qy), 2.0 * (qy * qz + qw * qx), 1.0 - 2.0 * (qx * qx + qy * qy)
			};
		}

		/// <summary>The rotation rhs followed by lhs.</summary>
		public static Quaternion operator *(Quaternion lhs, Quaternion rhs)
		{
			double lx = lhs.x, ly = lhs.y, lz = lhs.z, lw = lhs.w;
			double rx = rhs.x, ry = rhs.y, rz = rhs.z, rw = rhs.w;
			return new Quaternion(
				(float)(lw * rx + lx * rw + ly * rz - lz * ry),
				(float)(lw * ry + ly * rw + lz * rx - lx * rz),
				(float)(lw * rz + lz * rw + lx * ry - ly * rx),
				(float)(lw * rw - lx * rx - ly * ry - lz * rz));
		}

		/// <summary>The point rotated by the rotation.</summary>
		public static Vector3 operator *(Quaternion rotation, Vector3 point)
		{
			double qx = rotation.x, qy = rotation.y, qz = rotation.z, qw = rotation.w;
			double x2 = qx * 2.0, y2 = qy * 2.0, z2 = qz * 2.0;
			double xx = qx * x2, yy = qy * y2, zz = qz * z2;
			double xy = qx * y2, xz = qx * z2, yz = qy * z2;
			double wx = qw * x2, wy = qw * y2, wz = qw * z2;
			double px = point.x, py = point.y, pz = point.z;
			return new Vector3(
				(float)((1.0 - (yy + zz)) * px + (xy - wz) * py + (xz + wy) * pz),
				(float)((xy + wz) * px + (1.0 - (xx + zz)) * py + (yz - wx) * pz),
				(float)((xz - wy) * px + (yz + wx) * py + (1.0 - (xx + yy)) * pz));
		}

		/// <summary>Exact, as in Unity.</summary>
		public override bool Equals(object other)
		{
			if (!(other is Quaternion))
			{
				return false;
			}
			Quaternion q = (Quaternion)other;
			return x.Equals(q.x) && y.Equals(q.y) && z.Equals(q.z) && w.Equals(q.w);
		}

		public override int GetHashCode()
		{
			return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2) ^ (w.GetHashCode() >> 1);
		}

		public override string ToString()
		{
			return "(" + Format.Number(x, "F1") + ", " + Format.Number(y, "F1") + ", " + Format.Number(z, "F1") + ", " + Format.Number(w, "F1") + ")";
		}
	}

	public static class Mathf
	{
		public const float PI = 3.14159274f;

		public static float Abs(float f)
		{
			return Math.Abs(f);
		}

		public static int Min(int a, int b)
		{
			return Math.Min(a, b);
		}

		public static float Clamp(float value, float min, float max)
		{
			if (value < min)
			{
				return min;
			}
			if (value > max)
			{
				return max;
			}
			return value;
		}

		public static float Cos(float f)
		{
			return (float)Math.Cos(f);
		}

		public static float Sin(float f)
		{
			return (float)Math.Sin(f);
		}

		public static int FloorToInt(float f)
		{
			return (int)Math.Floor(f);
		}

		/// <summary>Nearest whole number; halves go to the even one (2.5 gives 2, 3.5 gives 4), as in Unity.</summary>
		public static float Round(float f)
		{
			return (float)Math.Round(f, MidpointRounding.ToEven);
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
		public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }
		public static Color green { get { return new Color(0f, 1f, 0f, 1f); } }
		public static Color yellow { get { return new Color(1f, 0.921568632f, 0.0156862754f, 1f); } }

		public override string ToString()
		{
			return "RGBA(" + Format.Number(r, "F3") + ", " + Format.Number(g, "F3") + ", " + Format.Number(b, "F3") + ", " + Format.Number(a, "F3") + ")";
		}
	}

	public struct Color32
	{
		public byte r;
		public byte g;
		public byte b;
		public byte a;

		public Color32(byte r, byte g, byte b, byte a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static implicit operator Color(Color32 c)
		{
			return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
		}

		public override string ToString()
		{
			return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")";
		}
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public override string ToString()
		{
			return "(x:" + Format.Number(x, "F2") + ", y:" + Format.Number(y, "F2") + ", width:" + Format.Number(width, "F2") + ", height:" + Format.Number(height, "F2") + ")";
		}
	}

	public struct Ray
	{
		private Vector3 m_Origin;
		private Vector3 m_Direction;

		/// <summary>The direction is normalised, as in Unity.</summary>
		public Ray(Vector3 origin, Vector3 direction)
		{
			m_Origin = origin;
			m_Direction = direction.normalized;
		}

		public Vector3 origin
		{
			get { return m_Origin; }
		}

		public Vector3 direction
		{
			get { return m_Direction; }
		}

		public override string ToString()
		{
			return "Origin: " + m_Origin + ", Dir: " + m_Direction;
		}
	}

	public static class Random
	{
		private static System.Random generator = new System.Random();

		/// <summary>A whole number from min (included) to max (excluded); min when max equals min.</summary>
		public static int Range(int min, int max)
		{
			if (min == max)
			{
				return min;
			}
			if (min < max)
			{
				return (int)(min + (long)(generator.NextDouble() * ((long)max - min)));
			}
			// Reversed bounds: from max (excluded) to min (included).
			return (int)(min - (long)(generator.NextDouble() * ((long)min - max)));
		}

		/// <summary>A number from min to max, both included.</summary>
		public static float Range(float min, float max)
		{
			double t = generator.Next(0, 16777217) / 16777216.0;
			return (float)(min + (max - (double)min) * t);
		}
	}
}
