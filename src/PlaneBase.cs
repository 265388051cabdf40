/*
 * Builds textured quad GameObjects from one of four plane prefabs, picked by whether a box
 * collider and alpha are wanted.
 */
using UnityEngine;


public class PlaneBase : MonoBehaviour
{
	public static string getPrefabNamePlane()
	{
		return "Prefabs/UIPlane/Plane";
	}
	
	public static string getPrefabNamePlaneBC()
	{
		return "Prefabs/UIPlane/PlaneBC";
	}
	
	public static string getPrefabNamePlaneUnlit()
	{
		return "Prefabs/UIPlane/PlaneUnlit";
	}
	
	public static string getPrefabNamePlaneUnlitBC()
	{
		return "Prefabs/UIPlane/PlaneUnlitBC";
	}



	public static GameObject createPlane(string name, string textureName, float width, float height, 
	                                     Vector3 position, Quaternion rotation, bool boxCollider)
	{
		return createPlane(name, textureName, width, height, position, rotation, boxCollider, true);
	}
	
	public static GameObject createPlane(string name, string textureName, float width, float height, 
	                                     Vector3 position, Quaternion rotation, bool boxCollider, bool containsAlpha)
	{
		// Prefab choice: alpha with collider gives PlaneBC, alpha without gives Plane, no alpha
		// with collider gives PlaneUnlitBC, no alpha without gives PlaneUnlit.
		string prefabName = getPrefabNamePlane();

		if (containsAlpha)
		{
			if (boxCollider)
			{
				prefabName =  getPrefabNamePlaneBC();
			}
		}
		else
		{
			if (boxCollider)
			{
				prefabName = getPrefabNamePlaneUnlitBC();
			}
			else
			{
				prefabName = getPrefabNamePlaneUnlit();
			}
		}

		
		GameObject go = Instantiate(ResourcesBase.load(prefabName) as GameObject, position, rotation);
		// The plane lies in the XZ plane, so height scales Z; for example width 2 and height 3
		// give scale (2, 1, 3).
		go.transform.localScale = new Vector3(width, 1, height);
		go.name = name;
		
		// A null textureName leaves the prefab's own texture in place.
		if (textureName != null)
		{
			Texture texture = ResourcesBase.load(textureName) as Texture;
			// Renderer.material makes a per-object material copy, so the texture change does not
			// touch other planes.
			go.GetComponent<Renderer>().material.mainTexture = texture;
		}

		return go;
	}

}
