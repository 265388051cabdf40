using UnityEngine;

public class SimpleOperations : MonoBehaviour
{

	public SimpleOperations ()
	{
	}

	/// <summary>
	/// Vector3 is a struct, so the caller's vector is unchanged in both branches. With roundY false,
	/// y is left as it is.
	/// </summary>
	public static Vector3 getRoundedVector (Vector3 vector, bool createNew = false, bool roundY = true)
	{
		if (createNew) {
			vector.x = Mathf.Round (vector.x);
			vector.y = roundY ? Mathf.Round (vector.y) : vector.y;
			vector.z = Mathf.Round (vector.z);
			return vector;
		} else {
			return new Vector3 (Mathf.Round (vector.x), roundY ? Mathf.Round (vector.y) : vector.y, Mathf.Round (vector.z));
		}
	}
}
