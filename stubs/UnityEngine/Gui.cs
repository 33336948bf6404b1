// A plain stand-in for the Unity engine: GUI elements, textures, materials, drawing, camera, lights and audio.
namespace UnityEngine {

	public class GUIElement : Behaviour {
		public virtual bool HitTest (Vector3 screenPosition) {
			return false;
		}

		public virtual Rect GetScreenRect () {
			Vector3 position = transform.position;
			return new Rect(position.x * Screen.width, position.y * Screen.height, 0, 0);
		}
	}

	public class GUITexture : GUIElement {
		public Texture texture;
		public Rect pixelInset;

		/// <summary>
		/// This stub ignores the transform's scale, which Unity turns into a screen-relative size
		/// and adds to the inset's.
		/// </summary>
		public override Rect GetScreenRect () {
			Rect origin = base.GetScreenRect();
			return new Rect(origin.x + pixelInset.x, origin.y + pixelInset.y, pixelInset.width, pixelInset.height);
		}

		public override bool HitTest (Vector3 screenPosition) {
			return GetScreenRect().Contains(screenPosition);
		}
	}

	public class GUIText : GUIElement {
		public string text = "";
		public Material material = new Material();
		public Vector2 pixelOffset;

		/// <summary>
		/// Here the rect is a point with no size and HitTest stays false, whereas Unity measures
		/// the text for both.
		/// </summary>
		public override Rect GetScreenRect () {
			Rect origin = base.GetScreenRect();
			return new Rect(origin.x + pixelOffset.x, origin.y + pixelOffset.y, 0, 0);
		}
	}

	public class Texture : Object {
	}

	public class Texture2D : Texture {
	}

	public class Material : Object {
		public Color color;
	}

	public static class GUI {
		public static Matrix4x4 matrix;

		public static void DrawTexture (Rect position, Texture image) {
			Player.draws.Add(string.Format(System.Globalization.CultureInfo.InvariantCulture, "draw {0} {1:0} {2:0} {3:0} {4:0} {5:0}", image == null ? "none" : image.name, position.x, position.y, position.width, position.height, matrix.angle));
		}
	}

	public static class GUIUtility {
		/// <summary>
		/// This stub ignores the pivot and only sums the angles, unlike Unity.
		/// </summary>
		public static void RotateAroundPivot (float angle, Vector2 pivotPoint) {
			GUI.matrix.angle += angle;
		}
	}

	public class Renderer : Component {
		public Material[] materials = new Material[0];
	}

	public class Camera : Behaviour {
		public float orthographicSize = 5;

		public Ray ScreenPointToRay (Vector3 position) {
			float scale = 2 * orthographicSize / Screen.height;
			Vector3 offset = new Vector3((position.x - Screen.width / 2f) * scale, (position.y - Screen.height / 2f) * scale, 0);
			return new Ray { origin = transform.position + offset };
		}
	}

	public class Light : Behaviour {
	}

	public class ParticleEmitter : Component {
		public bool emit;
	}

	public class AudioSource : Behaviour {
		public bool mute;
		public float volume = 1;
		public float pitch = 1;
		public bool isPlaying;
		public bool playOnAwake;

		internal override void Awaken () {
			if (playOnAwake)
				Play();
		}

		public void Play () {
			isPlaying = true;
			Player.events.Add("sound " + name);
		}

		public void Stop () {
			isPlaying = false;
		}
	}
}
