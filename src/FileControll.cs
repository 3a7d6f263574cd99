/*
 * File helpers over System.IO for the save data, paintings and screenshots. ReadFile gives null
 * for a missing file and WriteFile creates the file's folder when it is missing.
 */
using System.IO;

public static class FileControll
{
	public static bool FileExist(string path)
	{
		return File.Exists(path);
	}

	public static bool FolderExist(string path)
	{
		return Directory.Exists(path);
	}

	public static void CreateFolder(string path)
	{
		Directory.CreateDirectory(path);
	}

	public static void CopyFile(string from, string to, bool overwrite)
	{
		File.Copy(from, to, overwrite);
	}

	public static byte[] ReadFile(string path)
	{
		if (!File.Exists(path))
		{
			return null;
		}
		return File.ReadAllBytes(path);
	}

	public static void WriteFile(string path, byte[] data)
	{
		string folder = Path.GetDirectoryName(path);
		if (!string.IsNullOrEmpty(folder))
		{
			Directory.CreateDirectory(folder);
		}
		File.WriteAllBytes(path, data);
	}
}
