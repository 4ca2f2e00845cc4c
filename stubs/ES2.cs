// Stand-in for Easy Save 2: ES2.Save(value, "file?tag=name") keeps the value under that tag in that file
// of the persistent-data folder, one "tag=value" line a tag.
using UnityEngine;

public class ES2
{
	public static void Save<T> (T data, string identifier) {
		string[] parts = identifier.Split ("?tag=");
		string path = Path.Combine (Application.persistentDataPath, parts[0]);
		Directory.CreateDirectory (Application.persistentDataPath);
		List<string> lines = File.Exists (path) ? File.ReadAllLines (path).Where (l => !l.StartsWith (parts[1] + "=")).ToList () : new List<string> ();
		lines.Add (parts[1] + "=" + data);
		File.WriteAllLines (path, lines);
	}
}
