// Stand-in for the Unity engine (UnityEngine.dll): Transform, the position, rotation and scale of a
// GameObject in a hierarchy, with Unity's math (world values computed through the parents, a rotation
// set on a transform is normalised, Rotate in self space, RotateAround a world axis), and
// RectTransform keeping its UI values.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class Transform : Component
	{
		private Vector3 m_LocalPosition = Vector3.zero;
		private Quaternion m_LocalRotation = Quaternion.identity;
		private Vector3 m_LocalScale = Vector3.one;
		private Transform m_Parent;

		/// <summary>Children in sibling order; the object model walks and edits it directly.</summary>
		internal List<Transform> children = new List<Transform>();

		public Transform()
		{
		}

		// Called after the parent changed (implemented by the object model if it needs it).
		partial void OnParentChanged(Transform oldParent);

		public Vector3 localPosition
		{
			get { return m_LocalPosition; }
			set { m_LocalPosition = value; }
		}

		/// <summary>Normalised when set, as in Unity; a zero quaternion becomes identity.</summary>
		public Quaternion localRotation
		{
			get { return m_LocalRotation; }
			set { m_LocalRotation = value.normalized; }
		}

		public Vector3 localScale
		{
			get { return m_LocalScale; }
			set { m_LocalScale = value; }
		}

		public Vector3 localEulerAngles
		{
			get { return m_LocalRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		/// <summary>World position: the local position taken through every parent's scale, rotation and position.</summary>
		public Vector3 position
		{
			get
			{
				if (m_Parent == null)
				{
					return m_LocalPosition;
				}
				return m_Parent.TransformPoint(m_LocalPosition);
			}
			set
			{
				if (m_Parent == null)
				{
					m_LocalPosition = value;
				}
				else
				{
					m_LocalPosition = m_Parent.InverseTransformPoint(value);
				}
			}
		}

		/// <summary>World rotation: parent.rotation * localRotation.</summary>
		public Quaternion rotation
		{
			get
			{
				Quaternion q = m_LocalRotation;
				for (Transform t = m_Parent; t != null; t = t.m_Parent)
				{
					q = t.m_LocalRotation * q;
				}
				return q;
			}
			set
			{
				if (m_Parent == null)
				{
					localRotation = value;
				}
				else
				{
					localRotation = Quaternion.Inverse(m_Parent.rotation) * value.normalized;
				}
			}
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		/// <summary>World scale as far as a scale can express it (exact without skew).</summary>
		public Vector3 lossyScale
		{
			get
			{
				double[] rs = WorldRotationAndScale();
				double[] inv = Quaternion.Inverse(rotation).ToMatrix();
				double[] s = Multiply(inv, rs);
				return new Vector3((float)s[0], (float)s[4], (float)s[8]);
			}
		}

		/// <summary>The blue axis in world space: rotation * Vector3.forward.</summary>
		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
		}

		/// <summary>The green axis in world space: rotation * Vector3.up.</summary>
		public Vector3 up
		{
			get { return rotation * Vector3.up; }
		}

		/// <summary>The red axis in world space: rotation * Vector3.right.</summary>
		public Vector3 right
		{
			get { return rotation * Vector3.right; }
		}

		/// <summary>Setting it is SetParent(value): the world position, rotation and scale stay.</summary>
		public Transform parent
		{
			get { return m_Parent; }
			set { SetParent(value, true); }
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public void SetParent(Transform parent)
		{
			SetParent(parent, true);
		}

		/// <summary>
		/// Moves this transform to the end of parent's children (or to the top level for null). With
		/// worldPositionStays the world pose is kept by changing the local values; without it the local
		/// values are kept. A parent inside this transform's own hierarchy is refused.
		/// </summary>
		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (parent == m_Parent)
			{
				return;
			}
			for (Transform t = parent; t != null; t = t.m_Parent)
			{
				if (t == this)
				{
					Console.Error.WriteLine("Cannot set the parent of a transform to itself or one of its children.");
					return;
				}
			}
			Vector3 worldPosition = Vector3.zero;
			Quaternion worldRotation = Quaternion.identity;
			double[] worldRotationScale = null;
			if (worldPositionStays)
			{
				worldPosition = position;
				worldRotation = rotation;
				worldRotationScale = WorldRotationAndScale();
			}
			Transform oldParent = m_Parent;
			if (m_Parent != null)
			{
				m_Parent.children.Remove(this);
			}
			m_Parent = parent;
			if (parent != null)
			{
				parent.children.Add(this);
			}
			if (worldPositionStays)
			{
				rotation = worldRotation;
				position = worldPosition;
				SetWorldRotationAndScale(worldRotationScale);
			}
			OnParentChanged(oldParent);
		}

		/// <summary>The child at index in sibling order.</summary>
		public Transform GetChild(int index)
		{
			if (index < 0 || index >= children.Count)
			{
				throw new IndexOutOfRangeException("Transform child out of bounds");
			}
			return children[index];
		}

		/// <summary>
		/// The child named name, or for a path "A/B/C" the descendant along it; inactive children
		/// count too. Null when there is none.
		/// </summary>
		public Transform Find(string name)
		{
			if (name == null)
			{
				return null;
			}
			string[] parts = name.Split('/');
			return FindPath(this, parts, 0);
		}

		private static Transform FindPath(Transform from, string[] parts, int index)
		{
			if (index >= parts.Length)
			{
				return from;
			}
			string part = parts[index];
			if (part.Length == 0)
			{
				// "A//B" or a trailing "/": nothing between the slashes.
				return FindPath(from, parts, index + 1);
			}
			foreach (Transform child in from.children)
			{
				if (NameOf(child) == part)
				{
					Transform found = FindPath(child, parts, index + 1);
					if (found != null)
					{
						return found;
					}
				}
			}
			return null;
		}

		private static string NameOf(Transform t)
		{
			if ((object)t.gameObject != null)
			{
				return t.gameObject.name;
			}
			return t.name;
		}

		/// <summary>Rotates by eulerAngles degrees (z, then x, then y) in local space: localRotation * Euler.</summary>
		public void Rotate(Vector3 eulerAngles)
		{
			localRotation = m_LocalRotation * Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z);
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			Rotate(new Vector3(xAngle, yAngle, zAngle));
		}

		/// <summary>
		/// Turns the transform by angle degrees about the world axis through the world point: the
		/// position moves on the circle and the rotation turns with it.
		/// </summary>
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			Vector3 offset = position - point;
			position = point + q * offset;

			Vector3 localAxis = Quaternion.Inverse(rotation) * axis;
			if (Vector3.SqrMagnitude(localAxis) > 1E-05f)
			{
				localRotation = m_LocalRotation * Quaternion.AngleAxis(angle, localAxis.normalized);
			}
		}

		/// <summary>Turns the forward axis towards worldPosition, with up towards Vector3.up.</summary>
		public void LookAt(Vector3 worldPosition)
		{
			LookAt(worldPosition, Vector3.up);
		}

		/// <summary>
		/// Turns the forward axis towards worldPosition with up in the plane of forward and worldUp;
		/// nothing changes when worldPosition is this transform's own position.
		/// </summary>
		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 forward = worldPosition - position;
			Quaternion q;
			if (Quaternion.TryLookRotation(forward, worldUp, out q))
			{
				rotation = q;
				return;
			}
			float mag = forward.magnitude;
			if (mag > 1E-05f)
			{
				rotation = Quaternion.FromToRotation(Vector3.forward, forward / mag);
			}
		}

		/// <summary>A local point in world space (through this transform and every parent).</summary>
		public Vector3 TransformPoint(Vector3 position)
		{
			Vector3 p = position;
			for (Transform t = this; t != null; t = t.m_Parent)
			{
				p = t.m_LocalRotation * Vector3.Scale(p, t.m_LocalScale) + t.m_LocalPosition;
			}
			return p;
		}

		/// <summary>A world point in this transform's local space; a zero scale axis gives 0 on it.</summary>
		public Vector3 InverseTransformPoint(Vector3 position)
		{
			Vector3 p = m_Parent == null ? position : m_Parent.InverseTransformPoint(position);
			p = Quaternion.Inverse(m_LocalRotation) * (p - m_LocalPosition);
			return Vector3.Scale(p, InverseSafe(m_LocalScale));
		}

		private static Vector3 InverseSafe(Vector3 v)
		{
			return new Vector3(InverseSafe(v.x), InverseSafe(v.y), InverseSafe(v.z));
		}

		private static float InverseSafe(float f)
		{
			if (Math.Abs(f) > 1E-05f)
			{
				return 1f / f;
			}
			return 0f;
		}

		// World rotation-and-scale 3x3 matrix by rows: parent's * R(localRotation) * S(localScale).
		private double[] WorldRotationAndScale()
		{
			double[] m = m_LocalRotation.ToMatrix();
			for (int row = 0; row < 3; row++)
			{
				m[row * 3 + 0] *= m_LocalScale.x;
				m[row * 3 + 1] *= m_LocalScale.y;
				m[row * 3 + 2] *= m_LocalScale.z;
			}
			if (m_Parent != null)
			{
				m = Multiply(m_Parent.WorldRotationAndScale(), m);
			}
			return m;
		}

		// Sets localScale so the world rotation-and-scale comes as close to worldRotationScale as a
		// scale can (Unity's way of keeping the world scale on a change of parent).
		private void SetWorldRotationAndScale(double[] worldRotationScale)
		{
			m_LocalScale = Vector3.one;
			double[] inverse = Invert(WorldRotationAndScale());
			if (inverse == null)
			{
				return;
			}
			double[] s = Multiply(inverse, worldRotationScale);
			m_LocalScale = new Vector3((float)s[0], (float)s[4], (float)s[8]);
		}

		private static double[] Multiply(double[] a, double[] b)
		{
			double[] m = new double[9];
			for (int row = 0; row < 3; row++)
			{
				for (int col = 0; col < 3; col++)
				{
					m[row * 3 + col] = a[row * 3] * b[col] + a[row * 3 + 1] * b[3 + col] + a[row * 3 + 2] * b[6 + col];
				}
			}
			return m;
		}

		private static double[] Invert(double[] m)
		{
			double c00 = m[4] * m[8] - m[5] * m[7];
			double c01 = m[5] * m[6] - m[3] * m[8];
			double c02 = m[3] * m[7] - m[4] * m[6];
			double det = m[0] * c00 + m[1] * c01 + m[2] * c02;
			if (Math.Abs(det) < 1E-12)
			{
				return null;
			}
			double inv = 1.0 / det;
			return new double[]
			{
				c00 * inv, (m[2] * m[7] - m[1] * m[8]) * inv, (m[1] * m[5] - m[2] * m[4]) * inv,
				c01 * inv, (m[0] * m[8] - m[2] * m[6]) * inv, (m[2] * m[3] - m[0] * m[5]) * inv,
				c02 * inv, (m[1] * m[6] - m[0] * m[7]) * inv, (m[0] * m[4] - m[1] * m[3]) * inv
			};
		}
	}

	/// <summary>
	/// A Transform of a UI element. anchoredPosition is the local x and y (anchors at the parent's
	/// pivot); sizeDelta is kept.
	/// </summary>
	public class RectTransform : Transform
	{
		private Vector2 m_SizeDelta = new Vector2(100f, 100f);

		public RectTransform()
		{
		}

		public Vector2 anchoredPosition
		{
			get { return new Vector2(localPosition.x, localPosition.y); }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}

		public Vector2 sizeDelta
		{
			get { return m_SizeDelta; }
			set { m_SizeDelta = value; }
		}
	}
}
