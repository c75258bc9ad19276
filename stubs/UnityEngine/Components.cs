// A stand-in for Unity, not Unity: the components, art and sound that the game's scripts use.
// There is no renderer and no art: sprites and clips are named blanks, and the screen reads as black.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using StbImageWriteSharp;

namespace UnityEngine
{
	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool isPlaying;
		// A disabled source plays nothing.
		public void Play() { isPlaying = enabled; }
		public void Stop() { isPlaying = false; }
	}

	public class Animator : Behaviour
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
	}

	public class Collider2D : Behaviour
	{
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
	}

	// An orthographic camera at its position.
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public static Camera main { get { return Engine.Active().FirstOrDefault(g => g.tag == "MainCamera")?.GetComponent<Camera>(); } }
		float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * HalfWidth, c.y + (p.y / Screen.height * 2 - 1) * orthographicSize, c.z + p.z);
		}

		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / HalfWidth / 2 + 0.5f, (p.y - c.y) / orthographicSize / 2 + 0.5f, p.z - c.z);
		}
	}

	public enum TextureFormat { RGB24 }

	public class Texture2D : Object
	{
		public int width, height;
		Color[] pixels;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
			System.Array.Fill(pixels, Color.white);
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }

		public void SetPixel(int x, int y, Color color) { pixels[y * width + x] = color; }
		public Color GetPixel(int x, int y) { return pixels[y * width + x]; }
		public void Apply() { }

		// There is no renderer: the screen reads as black.
		public void ReadPixels(Rect source, int destX, int destY)
		{
			for (int y = 0; y < source.height; y++)
				for (int x = 0; x < source.width; x++) SetPixel(destX + x, destY + y, new Color(0, 0, 0, 1));
		}

		// A real PNG, its first row the texture's top.
		public byte[] EncodeToPNG()
		{
			byte[] data = new byte[width * height * 4];
			for (int i = 0; i < pixels.Length; i++)
			{
				Color c = pixels[(height - 1 - i / width) * width + i % width];
				data[i * 4] = (byte)(c.r * 255);
				data[i * 4 + 1] = (byte)(c.g * 255);
				data[i * 4 + 2] = (byte)(c.b * 255);
				data[i * 4 + 3] = (byte)(c.a * 255);
			}
			MemoryStream png = new MemoryStream();
			new ImageWriter().WritePng(data, width, height, ColorComponents.RedGreenBlueAlpha, png);
			return png.ToArray();
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
	}
}
