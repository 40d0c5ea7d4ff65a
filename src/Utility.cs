/*
 * File.Exists gives false for a null, empty or unreadable path rather than throwing.
 */
using System.IO;

public static class Utility
{
	public static bool FileExists(string path)
	{
		return File.Exists(path);
	}
}
