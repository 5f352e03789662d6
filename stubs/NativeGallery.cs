// Stand-in for the NativeGallery plug-in (the phone's photo gallery, not here): the picked image is the
// file that the setting GALLERY_IMAGE names; with none set, the player cancelled.
using System;
using System.IO;
using UnityEngine;

public static class NativeGallery {
	public delegate void MediaPickCallback (string path);

	public struct ImageProperties {
		public int width, height;
	}

	public static void GetImageFromGallery (MediaPickCallback callback, string title, string mime) {
		string path = Environment.GetEnvironmentVariable ("GALLERY_IMAGE");
		callback (string.IsNullOrEmpty (path) ? null : path);
	}

	/// <summary>The width and height from a PNG file's header.</summary>
	public static ImageProperties GetImageProperties (string path) {
		byte[] header = new byte[24];
		using (FileStream file = File.OpenRead (path))
			file.ReadExactly (header);
		return new ImageProperties { width = BigEndian (header, 16), height = BigEndian (header, 20) };
	}

	/// <summary>A texture of the image's size, scaled down with its shape kept so that neither side passes maxSize.</summary>
	public static Texture2D LoadImageAtPath (string path, int maxSize, bool markTextureNonReadable, bool generateMipmaps, bool linearColorSpace) {
		ImageProperties image = GetImageProperties (path);
		double scale = Math.Min (1.0, (double)maxSize / Math.Max (image.width, image.height));
		return new Texture2D ((int)Math.Round (image.width * scale), (int)Math.Round (image.height * scale)) { name = Path.GetFileName (path) };
	}

	static int BigEndian (byte[] b, int at) {
		return b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3];
	}
}
