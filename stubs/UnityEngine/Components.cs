// Stand-in for the Unity engine's built-in components and assets. Nothing is drawn, simulated or played:
// each holds and reports its values.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		readonly Dictionary<string, float> floats = new Dictionary<string, float> ();
		public Vector2 mainTextureOffset;
		public Color color = Color.white;

		public Material () { }
		public Material (Material source)
		{
			name = source.name;
			floats = new Dictionary<string, float> (source.floats);
			mainTextureOffset = source.mainTextureOffset;
			color = source.color;
		}
		public void SetFloat (string property, float value) { floats [property] = value; }
		public float GetFloat (string property) { float v; return floats.TryGetValue (property, out v) ? v : 0; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial = new Material ();
		public string sortingLayerName = "Default";
		public int sortingOrder;
		internal bool visible;
		bool ownMaterial;

		/// <summary>As in Unity, the first use gives this renderer its own copy of the shared material.</summary>
		public Material material {
			get {
				if (!ownMaterial) {
					sharedMaterial = new Material (sharedMaterial);
					ownMaterial = true;
				}
				return sharedMaterial;
			}
			set { sharedMaterial = value; ownMaterial = true; }
		}
		public bool isVisible { get { return visible; } }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class MeshRenderer : Renderer { }

	public class Sprite : Object
	{
		public Bounds bounds = new Bounds (Vector3.zero, Vector3.one);
	}

	public class Mesh : Object
	{
		public Vector2[] uv = new Vector2[0];
		public Color[] colors = new Color[0];
		public Vector3[] vertices = new Vector3[0];
		public Bounds bounds;

		public void RecalculateBounds ()
		{
			if (vertices.Length == 0)
				return;
			Vector3 min = vertices [0], max = vertices [0];
			foreach (Vector3 v in vertices) {
				min = new Vector3 (Mathf.Min (min.x, v.x), Mathf.Min (min.y, v.y), Mathf.Min (min.z, v.z));
				max = new Vector3 (Mathf.Max (max.x, v.x), Mathf.Max (max.y, v.y), Mathf.Max (max.z, v.z));
			}
			bounds = new Bounds ((min + max) / 2, max - min);
		}
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh = new Mesh ();
		bool ownMesh;

		/// <summary>As in Unity, the first use gives this filter its own copy of the shared mesh.</summary>
		public Mesh mesh {
			get {
				if (!ownMesh) {
					sharedMesh = new Mesh { name = sharedMesh.name, uv = (Vector2[])sharedMesh.uv.Clone (), colors = (Color[])sharedMesh.colors.Clone (), vertices = (Vector3[])sharedMesh.vertices.Clone () };
					ownMesh = true;
				}
				return sharedMesh;
			}
		}
	}

	public class Font : Object
	{
		public Material material = new Material ();
	}

	public class TextMesh : Component
	{
		public string text;
		public Font font;
		public int fontSize;
	}

	public struct AnimatorStateInfo
	{
		public float normalizedTime;
	}

	/// <summary>Keeps the triggers set on it; the host can set the state's normalized time.</summary>
	public class Animator : Behaviour
	{
		public readonly List<string> triggers = new List<string> ();
		public float normalizedTime;
		public void SetTrigger (string name) { triggers.Add (name); }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo (int layer) { return new AnimatorStateInfo { normalizedTime = normalizedTime }; }
	}

	/// <summary>No simulation: forces added are summed up for the host to read.</summary>
	public class Rigidbody2D : Component
	{
		public bool isKinematic;
		public Vector2 velocity;
		public float angularVelocity;
		public float gravityScale = 1f;
		public Vector2 force;
		public void AddForceAtPosition (Vector2 force, Vector2 position) { this.force += force; }
	}

	public class Collider2D : Behaviour { }
	public class Collider : Behaviour { }
	public class BoxCollider : Collider { }
	public class RenderTexture : Object { }
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		public Vector2 center;
	}
	public class CircleCollider2D : Collider2D { }

	public class AudioClip : Object { }

	/// <summary>Keeps what it played.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying;
		public readonly List<AudioClip> played = new List<AudioClip> ();
		public void PlayOneShot (AudioClip clip) { played.Add (clip); }
		public void Stop () { isPlaying = false; }
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
	}

	/// <summary>An orthographic camera looking along z; the screen is the host's pixel size.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public float aspect = 16f / 9f;
		public static Camera main {
			get { return System.Array.Find (FindObjectsOfType<Camera> (), c => c.tag == "MainCamera"); }
		}
		/// <summary>Pixels of the host's screen, from the bottom left.</summary>
		public Vector3 WorldToScreenPoint (Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3 (((p.x - c.x) / (2 * orthographicSize * aspect) + 0.5f) * Screen.width, ((p.y - c.y) / (2 * orthographicSize) + 0.5f) * Screen.height, p.z - c.z);
		}
		public Vector3 ViewportToWorldPoint (Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3 (c.x + (p.x - 0.5f) * 2 * orthographicSize * aspect, c.y + (p.y - 0.5f) * 2 * orthographicSize, c.z + p.z);
		}
	}

	[System.Serializable]
	/// <summary>A curve of keys, evaluated by linear interpolation between them.</summary>
	public class AnimationCurve
	{
		public Keyframe[] keys;
		public AnimationCurve () : this (new Keyframe[0]) { }
		public AnimationCurve (params Keyframe[] keys) { this.keys = keys; }
		public float Evaluate (float time)
		{
			if (keys.Length == 0)
				return 0;
			if (time <= keys [0].time)
				return keys [0].value;
			for (int i = 1; i < keys.Length; i++)
				if (time <= keys [i].time)
					return Mathf.Lerp (keys [i - 1].value, keys [i].value, (time - keys [i - 1].time) / (keys [i].time - keys [i - 1].time));
			return keys [keys.Length - 1].value;
		}
	}

	public struct Keyframe
	{
		public float time, value;
		public Keyframe (float time, float value) { this.time = time; this.value = value; }
	}
}
