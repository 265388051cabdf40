using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Returns fixed lists of Resources folders and asset paths. The paths are relative to Resources
/// and have no extensions. Each call builds a new list, so callers can change what they get without
/// affecting later calls.
/// </summary>
public class ResourcesFileList : MonoBehaviour
{

	public ResourcesFileList ()
	{
	}

	public static	List<string> getCachedFolders ()
	{
		List<string> list = new List<string> ();

		list.Add ("Materials/Base/");
		list.Add ("Prefabs/UI/");
		list.Add ("Sounds/UI/");


		return list;
	}



	public static	List<string> getCachedList ()
	{
		List<string> list = new List<string> ();

		list.Add ("Materials/Base/MobileAlphaBlended");
		list.Add ("Materials/Base/MobileDiffuse");
		list.Add ("Materials/Base/MobileUnlit");
		list.Add ("Materials/Base/TransparentDiffuse");
		list.Add ("Prefabs/UI/ButtonText");
		list.Add ("Prefabs/UI/Plane");
		list.Add ("Prefabs/UI/PlaneBC");
		list.Add ("Prefabs/UI/PlaneUnlit");
		list.Add ("Prefabs/UI/PlaneUnlitBC");
		list.Add ("Sounds/UI/Boom");
		list.Add ("Sounds/UI/ButtonClick");

		return list;
	}
}
