using System.IO;
using UnityEngine;

public static class SaveReadPicture {

	/// <summary>
	/// A PNG file as a sprite, or null without the file.
	/// </summary>
	public static Sprite ReadPicture(string path) {
		if (!File.Exists(path)) {
			return null;
		}
		Texture2D texture = new Texture2D(2, 2);
		texture.LoadImage(File.ReadAllBytes(path));
		return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
	}

	public static void DeleteFile(string path) {
		if (File.Exists(path)) {
			File.Delete(path);
		}
	}
}
