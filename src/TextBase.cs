/*
 * Builds world-space TextMesh labels: the shorter createText overloads fill in the Arial type and
 * a centred alignment and anchor, and the full overload instantiates that type's prefab from
 * resources at the given position, rotated 90 degrees about X, then sets its name, text,
 * alignment, anchor and font size.
 */
using UnityEngine;

public class TextBase: MonoBehaviour
{
	public static GameObject createText(string name, string text, int textSize, Vector3 position)
	{
		return createText (getBaseTextType(), name, text, textSize, position, TextAlignment.Center, TextAnchor.MiddleCenter);
	}

	public static GameObject createText(TextType type, string name, string text, int textSize, Vector3 position)
	{
		return createText (type, name, text, textSize, position, TextAlignment.Center, TextAnchor.MiddleCenter);
	}
	
	public static GameObject createText(string name, string text, int textSize, Vector3 position, TextAlignment textAlignment, TextAnchor textAnchor)
	{
		return createText (getBaseTextType (), name, text, textSize, position, textAlignment, textAnchor);
	}

	public static GameObject createText(TextType type, string name, string text, int textSize, Vector3 position, TextAlignment textAlignment, TextAnchor textAnchor)
	{
		string prefabName = getPrefabName (type);
		GameObject textGO = Instantiate(ResourcesBase.load(prefabName) as GameObject, position, Quaternion.Euler(90f, 0f, 0f));
		// Scale is reset to 1 regardless of the prefab's own scale.
		textGO.transform.localScale = new Vector3(1, 1, 1);
		textGO.name = name;
		
		// The prefab must carry a TextMesh; otherwise textMesh is null and the next line throws.
		TextMesh textMesh = (TextMesh)textGO.GetComponent(typeof(TextMesh));
		textMesh.text = text;	
		textMesh.alignment = textAlignment;
		textMesh.anchor = textAnchor;
		textMesh.fontSize = textSize;

		return textGO;
	}

	private static TextType getBaseTextType()
	{
		return TextType.Arial;
	}

	private static string getPrefabName(TextType type)
	{
		// Arial is the only type with a prefab path; any other value logs an error and returns
		// null, which createText then passes to ResourcesBase.load.
		string prefab = null;
		switch (type)
		{
		case TextType.Arial:
			prefab = "Prefabs/UIText/Arial";
			break;
		default:
			SLog.logError ("TextBase.getPrefabName(TextType type) == null");
			break;
		}

		return prefab;
	}
}
