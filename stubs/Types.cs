// Stand-in for the Unity engine, which can't be had here: the value types, components, UI and image
// effect that src/ calls. Art is blank and sound goes to the console.
using UnityEngine.Events;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta) {
			float dx = target.x - current.x, dy = target.y - current.y;
			float distance = (float)Math.Sqrt(dx * dx + dy * dy);
			if (distance <= maxDistanceDelta || distance == 0)
				return target;
			return new Vector2(current.x + dx / distance * maxDistanceDelta, current.y + dy / distance * maxDistanceDelta);
		}

		public static Vector2 Lerp(Vector2 a, Vector2 b, float t) => new Vector2(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t));
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 right => new Vector3(1, 0, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

		// Equal within 1e-5, as in Unity.
		public static bool operator ==(Vector3 a, Vector3 b) {
			Vector3 d = a - b;
			return d.x * d.x + d.y * d.y + d.z * d.z < 1e-10f;
		}

		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => new Vector3(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t), Mathf.Lerp(a.z, b.z, t));
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color Lerp(Color a, Color b, float t) => new Color(Mathf.Lerp(a.r, b.r, t), Mathf.Lerp(a.g, b.g, t), Mathf.Lerp(a.b, b.b, t), Mathf.Lerp(a.a, b.a, t));
	}

	public struct Color32 {
		public byte r, g, b, a;

		public Color32(byte r, byte g, byte b, byte a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
	}

	public static class Mathf {
		public static float Abs(float f) => Math.Abs(f);
		public static float Round(float f) => (float)Math.Round(f);
		public static int RoundToInt(float f) => (int)Math.Round(f);
		public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
	}

	public static class Random {
		static System.Random generator = new System.Random();

		// The integer range leaves out its upper bound; the float range takes it in.
		public static int Range(int min, int max) => generator.Next(min, max);
		public static float Range(float min, float max) => min + generator.Next(16777217) / 16777216f * (max - min);
	}

	public class Sprite : Object { }

	public class SpriteRenderer : Component {
		public Sprite sprite;
		public Color color;
	}

	public class ParticleSystem : Component {
		public int particleCount { get; private set; }
		public bool isPlaying { get; private set; }
		float radius = 1;
		public ShapeModule shape => new ShapeModule { system = this };

		/// <summary>
		/// Emit only adds to a count that never falls; in Unity, particleCount drops again as
		/// emitted particles die.
		/// </summary>
		public void Emit(int count) {
			particleCount += count;
		}

		public void Play() {
			isPlaying = true;
		}

		public void Stop() {
			isPlaying = false;
		}

		// A copy of the module still writes through to its system, as in Unity.
		public struct ShapeModule {
			internal ParticleSystem system;

			public float radius {
				get => system.radius;
				set => system.radius = value;
			}
		}
	}

	public class AudioClip : Object {
		public float length;
	}

	// The console stands in for the speaker.
	public class AudioSource : Component {
		public AudioClip clip;
		public float pitch = 1;

		/// <summary>
		/// The delay is ignored and the clip's name is printed at once, whereas Unity starts the
		/// clip after delay seconds; the tests read these lines as the sounds heard.
		/// </summary>
		public void PlayDelayed(float delay) {
			Console.WriteLine("[sound] " + clip.name);
		}
	}

	public class Collider2D : Component { }

	public class Camera : Component {
		public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").FirstOrDefault()?.GetComponent<Camera>();
	}
}

namespace UnityEngine.Events {
	public class UnityEvent {
		Action calls;

		public void AddListener(Action call) {
			calls += call;
		}

		public void Invoke() {
			calls?.Invoke();
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text;
		public Color color;
	}

	public class Image : Component {
		public Color color;
	}

	public class Button : Component {
		public UnityEvent onClick = new UnityEvent();
	}
}

namespace UnityStandardAssets.ImageEffects {
	public class VignetteAndChromaticAberration : UnityEngine.MonoBehaviour {
		public float blur;
	}
}
