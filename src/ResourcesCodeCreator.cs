using System.Collections.Generic;
using UnityEngine;
using System;
using System.IO;

/// <summary>
/// Builds a C# snippet that lists resource paths and writes it to the log, only when running in the
/// macOS editor. The type picks a set of file extensions. The folder search walks each extension
/// under Assets/Resources/&lt;subFolder&gt; and turns each match into a path relative to Resources,
/// without its extension. getCode wraps those paths in list.Add calls.
/// </summary>
public class ResourcesCodeCreator
{
	public enum FileExtensions
	{
		psd,
		png,
		jpg,
		prefab,
		mat,
		mp3,
		wav
	}

	public enum FileExtensionType
	{
		Images,
		Prefabs,
		Materials,
		Sounds,
		All
	}

	public ResourcesCodeCreator ()
	{
	}

	public static void resourcesCodeCreate ()
	{

	}

	public static void create (List<string> subFolders, FileExtensionType type)
	{
		if (Application.platform == RuntimePlatform.OSXEditor) {
			List<string> fileExtensions = getFileExtensions (type);
			List<string> files = new List<string> ();
			// Files from each folder are appended in the order the folders are given, and
			// duplicates are kept.
			foreach (string subFolder in subFolders) {
				List<string> folderFiles = getResourcesList (subFolder, fileExtensions);
				foreach (string file in folderFiles) {
					files.Add (file);
				}
				folderFiles = null;
			}
			string code = getCode (files);
			SLog.log (code);
		}
	}

	public static void create (string subFolder, FileExtensionType type)
	{
		if (Application.platform == RuntimePlatform.OSXEditor) {
			List<string> fileExtensions = getFileExtensions (type);	
			List<string> files = getResourcesList (subFolder, fileExtensions);		
			string code = getCode (files);
			SLog.log (code);
		}
	}




	private static string getCode (List<string> files)
	{
		// The snippet creates a list, adds one path per file and ends with "return list;". An
		// empty file list gives only those two lines.
		string code = "\r\nList <string> list = new List<string> ();\r\n\r\n";
		for (int i = 0, imax = files.Count; i < imax; i++) {
			code += "list.Add(\"";
			code += files [i];
			code += "\");\r\n";
		}
		code += "\r\nreturn list;\r\n";

		return	code;
	}

	private static List<string> getResourcesList (string subFolder, List<string> fileExtensions)
	{
		// The current directory is the base, so this works only when that directory is the project
		// root.
		string path = Directory.GetCurrentDirectory () + "/Assets/Resources/";
		List<string> res = new List<string> ();
		for (int i = 0, imax = fileExtensions.Count; i < imax; i++) {
			string fileType = fileExtensions [i];
			// The search includes subfolders. Directory.GetFiles throws if the folder does not
			// exist.
			string[] myFilesInDirectory = Directory.GetFiles (path + subFolder, "*." + fileType, SearchOption.AllDirectories);
			for (int ii = 0, iimax = myFilesInDirectory.Length; ii < iimax; ii++) {
				string file = Path.GetFullPath (myFilesInDirectory [ii]);
				// Example: .../Assets/Resources/Sounds/UI/Boom.wav becomes Sounds/UI/Boom, the
				// form Resources.Load takes.
				file = file.Replace (path, string.Empty);
				file = file.Replace ("." + fileType, string.Empty);			
				res.Add (file);
			}
		}

		return	res;

	}

	private static List<string> getFileExtensions (FileExtensionType type)
	{
		List<string> fileExtensions = new List<string> ();
		if (type == FileExtensionType.Images) {
			fileExtensions.Add (FileExtensions.psd.ToString ());
			fileExtensions.Add (FileExtensions.png.ToString ());
			fileExtensions.Add (FileExtensions.jpg.ToString ());
		} else if (type == FileExtensionType.Prefabs) {
			fileExtensions.Add (FileExtensions.prefab.ToString ());
		} else if (type == FileExtensionType.Materials) {
			fileExtensions.Add (FileExtensions.mat.ToString ());
		} else if (type == FileExtensionType.Sounds) {
			fileExtensions.Add (FileExtensions.mp3.ToString ());
			fileExtensions.Add (FileExtensions.wav.ToString ());
		} else if (type == FileExtensionType.All) {
			// All adds every enum value in the order they are declared.
			Array fileValues = Enum.GetValues (typeof(FileExtensions));
			foreach (FileExtensions value in fileValues) {
				fileExtensions.Add (value.ToString ());
			}
		}

		return	fileExtensions;
	}

}
