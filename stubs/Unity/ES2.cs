// Stand-in for the Easy Save 2 plug-in: ES2 saves, finds and loads a string as a plain file at the given path.
using System.IO;

public static class ES2
{
	public static bool Exists(string path) { return File.Exists(path); }

	public static T Load<T>(string path) { return (T)(object)File.ReadAllText(path); }

	public static void Save<T>(T data, string path)
	{
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		File.WriteAllText(path, data.ToString());
	}
}
