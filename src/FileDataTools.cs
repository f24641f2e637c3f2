/*
 * Reads, writes and deletes the current profile's two island files, whose paths PathFile builds
 * from Player.Name, an optional "_1" suffix and ".loc".
 */
using UnityEngine;
using System.IO;

/// <summary>
/// The profile's island files in Application.persistentDataPath, named by Player.Name.
/// </summary>
public static class FileDataTools {
	
	const string extFile = ".loc";
	const string secondFile = "_1";
	
	static string PathFile(bool second) {
		return Path.Combine(Application.persistentDataPath, Player.Name + (second ? secondFile : string.Empty) + extFile);
	}
	
	public static string ReadFile(bool second) {
		string path = PathFile(second);
		// A missing file reads as an empty string, not an error.
		return File.Exists(path) ? File.ReadAllText(path) : string.Empty;
	}
	
	public static void SaveFile(string text, bool second) {
		File.WriteAllText(PathFile(second), text);
	}
	
	public static void Delete() {
		File.Delete(PathFile(false));
		File.Delete(PathFile(true));
	}
	
	public static void ClearAllFiles() {
		if(!Directory.Exists(Application.persistentDataPath))
			return;
		
		// Removes every profile's .loc files, not only the current one's.
		foreach(string path in Directory.GetFiles(Application.persistentDataPath, "*" + extFile))
			File.Delete(path);
	}
}
