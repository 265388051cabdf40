using UnityEngine;

/// <summary>
/// The level elements in the cells around a transform, one slot per ElementsAroundType, null
/// where a cell is empty. Cells are taken along the transform's up, forward and right, one unit
/// each: Bottom is one down, BottomForward one down and one ahead, Center the cell itself.
/// </summary>
public class ElementsAround
{
	private LevelElementBase[] elements;

	/// <summary>
	/// Counted once, since Enum.GetValues allocates a new array on every call.
	/// </summary>
	private static int elementsCount = System.Enum.GetValues(typeof(ElementsAroundType)).Length;

	public static int getElementsCount()
	{
		return elementsCount;
	}

	public static ElementsAround getElementsAround(LevelElementBase[] elementsAround)
	{
		ElementsAround around = new ElementsAround();
		around.elements = elementsAround;
		return around;
	}

	public LevelElementBase getElement(ElementsAroundType type)
	{
		return elements[(int)type];
	}

	/// <summary>
	/// Rounded to the grid, so it can be compared with the element positions.
	/// </summary>
	public static Vector3 getPositionAround(Transform transform, ElementsAroundType type)
	{
		Vector3 up = transform.up;
		Vector3 forward = transform.forward;
		Vector3 right = transform.right;
		Vector3 offset = Vector3.zero;

		switch (type)
		{
		case ElementsAroundType.Bottom:
			offset = -up;
			break;
		case ElementsAroundType.BottomForward:
			offset = -up + forward;
			break;
		case ElementsAroundType.BottomForwardNext:
			offset = -up + 2f * forward;
			break;
		case ElementsAroundType.BottomLeft:
			offset = -up - right;
			break;
		case ElementsAroundType.BottomRight:
			offset = -up + right;
			break;
		case ElementsAroundType.Forward:
			offset = forward;
			break;
		case ElementsAroundType.ForwardNext:
			offset = 2f * forward;
			break;
		case ElementsAroundType.ForwardDoubleNext:
			offset = 3f * forward;
			break;
		case ElementsAroundType.Up:
			offset = up;
			break;
		case ElementsAroundType.UpForward:
			offset = up + forward;
			break;
		case ElementsAroundType.UpForwardNext:
			offset = up + 2f * forward;
			break;
		}

		return SimpleOperations.getRoundedVector(transform.position + offset);
	}
}
