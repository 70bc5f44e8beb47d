// Stand-in for the Unity engine's values and media types: vectors, colours, camera, mesh, textures,
// sprites and audio. Images are decoded for their size alone; sound is not decoded.
using System;
using StbImageSharp;

namespace UnityEngine {

	public struct Vector2 {
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public override string ToString() => $"({x:0.##}, {y:0.##})";
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3(0, 0, 0);
		/// <summary>
		/// A zero vector gives NaN components here, whereas Unity returns a zero vector when the
		/// length is too small to normalize.
		/// </summary>
		public Vector3 normalized => 1 / (float)Math.Sqrt(x * x + y * y + z * z) * this;

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => a + -1 * b;
		public static Vector3 operator *(float f, Vector3 v) => new Vector3(f * v.x, f * v.y, f * v.z);

		public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	public struct Quaternion {
		public static Quaternion identity => new Quaternion();
	}

	public struct Color {
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color black => new Color(0, 0, 0, 1);
		public static Color white => new Color(1, 1, 1, 1);
		public static Color clear => new Color(0, 0, 0, 0);

		/// <summary>
		/// Unity prints every colour as RGBA values; this stub prints black, white and clear by
		/// name, which the tests compare as text.
		/// </summary>
		public override string ToString() => Equals(black) ? "black" : Equals(white) ? "white" : Equals(clear) ? "clear" : $"({r}, {g}, {b}, {a})";
	}

	public struct Rect {
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public class Camera : Component {
	}

	public class MeshRenderer : Component {
		public Material[] materials;

		internal override string Describe() => "MeshRenderer texture=" + materials[0].mainTexture;
	}

	public class Material : Object {
		public Texture mainTexture;
	}

	public class Texture : Object {
		public int width;
		public int height;

		public override string ToString() => width + "x" + height;
	}

	public class Texture2D : Texture {
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		/// <summary>
		/// Decodes a PNG or JPEG; the texture takes the image's size.
		/// </summary>
		public bool LoadImage(byte[] data)
		{
			if (data == null) return false;
			ImageResult image = ImageResult.FromMemory(data);
			width = image.Width;
			height = image.Height;
			return true;
		}
	}

	public class Sprite : Object {
		public Rect rect;

		/// <summary>
		/// Only the rect is kept; Unity's sprite also keeps its texture and pivot.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) => new Sprite { rect = rect };

		public override string ToString() => $"{name} {rect.width}x{rect.height}";
	}

	public class AudioClip : Object {
	}

	/// <summary>
	/// Keeps the play state of its clip; it plays only with a clip.
	/// </summary>
	public class AudioSource : Component {
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		public bool isPlaying { get; private set; }

		public void Play() => isPlaying = clip != null;
		public void Pause() => isPlaying = false;
		public void Stop() => isPlaying = false;

		internal override string Describe() => $"AudioSource clip={clip?.name} {(isPlaying ? "playing" : "stopped")}{(loop ? " loop" : "")} volume={volume}";
	}
}
