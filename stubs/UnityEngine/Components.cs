// Stand-in for the Unity engine (UnityEngine.dll): cameras (with their projection), renderers,
// materials, textures, audio, animation, particles, colliders and raycasts, IMGUI, and the
// coroutine yield instructions. Nothing is drawn or heard: each holds what the game sets and reads.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public float depth;
		public Color backgroundColor;

		public float aspect { get { return (float)Screen.width / Screen.height; } }
		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }

		/// <summary>The enabled camera tagged "MainCamera" on an active object.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Host.SceneObjects())
					if (go.tag == "MainCamera" && go.activeInHierarchy)
					{
						Camera c = go.GetComponent<Camera>();
						if (c != null && c.enabled) return c;
					}
				return null;
			}
		}

		// Half the height and width of the view at one unit of distance (perspective) or in all (orthographic).
		float HalfHeight { get { return orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f); } }

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float scale = orthographic ? 1f : local.z;
			float nx = local.x / (scale * HalfHeight * aspect);
			float ny = local.y / (scale * HalfHeight);
			return new Vector3((nx + 1f) / 2f * Screen.width, (ny + 1f) / 2f * Screen.height, local.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float nx = position.x / Screen.width * 2f - 1f;
			float ny = position.y / Screen.height * 2f - 1f;
			float scale = orthographic ? 1f : position.z;
			Vector3 local = new Vector3(nx * scale * HalfHeight * aspect, ny * scale * HalfHeight, position.z);
			return transform.rotation * local + transform.position;
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			if (orthographic)
			{
				Vector3 origin = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
				return new Ray(origin, transform.forward);
			}
			Vector3 far = ScreenToWorldPoint(new Vector3(position.x, position.y, 1f));
			return new Ray(transform.position, far - transform.position);
		}
	}

	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Texture : Object
	{
		public int width;
		public int height;
	}

	public enum TextureFormat { Alpha8, RGB24, RGBA32, ARGB32 }

	public class Texture2D : Texture
	{
		Color[] pixels;

		public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		public Color GetPixel(int x, int y)
		{
			x = Mathf.Clamp(x, 0, width - 1);
			y = Mathf.Clamp(y, 0, height - 1);
			return pixels[y * width + x];
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (x >= 0 && x < width && y >= 0 && y < height) pixels[y * width + x] = color;
		}

		public Color[] GetPixels() { return (Color[])pixels.Clone(); }

		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			Color[] block = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++)
					block[j * blockWidth + i] = GetPixel(x + i, y + j);
			return block;
		}

		public void SetPixels(Color[] colors) { pixels = (Color[])colors.Clone(); }

		public void Apply() { }

		public void Apply(bool updateMipmaps) { }
	}

	public class Sprite : Object
	{
		public Texture2D texture;
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Shader shader;
		public Vector2 mainTextureScale = Vector2.one;
		public Vector2 mainTextureOffset = Vector2.zero;

		public Material(Shader shader) { this.shader = shader; }

		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			mainTexture = source.mainTexture;
			shader = source.shader;
			mainTextureScale = source.mainTextureScale;
			mainTextureOffset = source.mainTextureOffset;
		}

		public void SetColor(string propertyName, Color value) { if (propertyName == "_Color") color = value; }

		public Color GetColor(string propertyName) { return color; }

		public void SetTexture(string propertyName, Texture value) { if (propertyName == "_MainTex") mainTexture = value; }

		public void SetTextureScale(string propertyName, Vector2 value) { if (propertyName == "_MainTex") mainTextureScale = value; }
	}

	public class TextAsset : Object
	{
		public string text { get; private set; }
		public TextAsset(string text) { this.text = text; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material materialHeld = new Material((Shader)null);
		bool ownMaterial;

		// Reading "material" gives this renderer its own copy, as Unity does.
		public Material material
		{
			get
			{
				if (!ownMaterial && materialHeld != null) { materialHeld = new Material(materialHeld); ownMaterial = true; }
				return materialHeld;
			}
			set { materialHeld = value; ownMaterial = true; }
		}

		public Material sharedMaterial
		{
			get { return materialHeld; }
			set { materialHeld = value; ownMaterial = false; }
		}

		// One material per renderer here; the array is a copy, as Unity hands out.
		public Material[] materials
		{
			get { return new Material[] { material }; }
			set { if (value.Length > 0) material = value[0]; }
		}

		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }

		internal override void ResetCopy() { if (materialHeld != null) { materialHeld = new Material(materialHeld); ownMaterial = true; } }
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public bool flipX, flipY;
		public int sortingOrder;
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;

		public bool HitTest(Vector3 screenPosition)
		{
			return new Rect(transform.position.x * Screen.width + pixelInset.x, transform.position.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height).Contains(screenPosition);
		}
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public int fontSize;
		public float characterSize = 1f;
	}

	public class Animator : Behaviour
	{
		public string currentState;
		public float speed = 1f;
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

		// The host's clips: the function that a state's clip calls as its animation event, sent to the
		// animator's object when the state plays (the clips here take no time).
		public readonly Dictionary<string, string> events = new Dictionary<string, string>();

		public void Play(string stateName)
		{
			currentState = stateName;
			string function;
			if (events.TryGetValue(stateName, out function)) gameObject.SendMessage(function);
		}
		public void Play(string stateName, int layer) { Play(stateName); }
		public void Play(string stateName, int layer, float normalizedTime) { Play(stateName); }
		public void SetTrigger(string name) { parameters[name] = true; }
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && (bool)v; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
	}

	public class Animation : Behaviour
	{
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Play(string animation) { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Clear() { }
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public enum AudioRolloffMode { Logarithmic, Linear, Custom }

	public enum AudioVelocityUpdateMode { Auto, Fixed, Dynamic }

	public class AudioSource : Behaviour
	{
		public bool bypassEffects;
		public bool ignoreListenerVolume;
		public float dopplerLevel = 1f;
		public float spatialBlend;
		public AudioRolloffMode rolloffMode;
		public AudioVelocityUpdateMode velocityUpdateMode;
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool mute;
		public bool playOnAwake = true;
		public AudioClip lastOneShot;
		bool playing;

		public bool isPlaying { get { return playing; } }

		public void Play() { playing = true; }
		public void Stop() { playing = false; }
		public void Pause() { playing = false; }
		public void UnPause() { playing = true; }
		public void PlayOneShot(AudioClip clip) { lastOneShot = clip; }
		public void PlayOneShot(AudioClip clip, float volumeScale) { lastOneShot = clip; }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
		public static bool pause;
	}

	public class Collider : Component
	{
		public bool enabled = true;

		// The collider as a box in its transform's space.
		internal virtual Vector3 Center { get { return Vector3.zero; } }
		internal virtual Vector3 Size { get { return Vector3.one; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
		internal override Vector3 Center { get { return center; } }
		internal override Vector3 Size { get { return size; } }
	}

	public class MeshCollider : Collider { }

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public bool useGravity = true;
		public Vector3 velocity;
		public bool freezeRotation;
	}

	public class CharacterController : Collider
	{
		public float radius = 0.5f;
		public float height = 2f;
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity); }

		/// <summary>The nearest enabled box or mesh collider of an active object that the ray meets.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			float best = maxDistance;
			bool found = false;
			foreach (GameObject go in Host.SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Collider c in go.GetComponents<Collider>())
				{
					if (!c.enabled || c is CharacterController) continue;
					float d;
					if (HitBox(ray, c, out d) && d <= best)
					{
						best = d;
						found = true;
						hitInfo = new RaycastHit { collider = c, point = ray.GetPoint(d), distance = d };
					}
				}
			}
			return found;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { return Raycast(new Ray(origin, direction), out hitInfo); }

		static bool HitBox(Ray ray, Collider c, out float distance)
		{
			Transform t = c.transform;
			Quaternion inv = Quaternion.Inverse(t.rotation);
			Vector3 scale = t.lossyScale;
			Vector3 o = inv * (ray.origin - t.position);
			Vector3 d = inv * ray.direction;
			Vector3 min = Vector3.Scale(c.Center - c.Size * 0.5f, scale), max = Vector3.Scale(c.Center + c.Size * 0.5f, scale);
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			distance = 0f;
			for (int i = 0; i < 3; i++)
			{
				float lo = Math.Min(min[i], max[i]), hi = Math.Max(min[i], max[i]);
				if (Math.Abs(d[i]) < 1e-8f)
				{
					if (o[i] < lo || o[i] > hi) return false;
					continue;
				}
				float t1 = (lo - o[i]) / d[i], t2 = (hi - o[i]) / d[i];
				tmin = Math.Max(tmin, Math.Min(t1, t2));
				tmax = Math.Min(tmax, Math.Max(t1, t2));
			}
			if (tmax < Math.Max(tmin, 0f)) return false;
			distance = Math.Max(tmin, 0f);
			return true;
		}
	}

	public class GUIStyle { }

	public class GUISkin : Object { }

	public class GUIContent
	{
		public string text;
		public Texture image;
		public GUIContent(string text) { this.text = text; }
		public GUIContent(Texture image) { this.image = image; }
	}

	public static class GUI
	{
		public static GUISkin skin;
		public static int depth;
		public static Color color = Color.white;

		// IMGUI's y runs down from the top of the screen; true when the mouse is released inside.
		public static bool Button(Rect position, string text) { return Released(position); }
		public static bool Button(Rect position, Texture image) { return Released(position); }
		public static bool Button(Rect position, GUIContent content) { return Released(position); }
		public static bool Button(Rect position, string text, GUIStyle style) { return Released(position); }
		public static bool Button(Rect position, Texture image, GUIStyle style) { return Released(position); }
		public static bool Button(Rect position, string text, string style) { return Released(position); }
		public static void Label(Rect position, string text) { }
		public static void Label(Rect position, string text, GUIStyle style) { }
		public static void DrawTexture(Rect position, Texture image) { }

		static bool Released(Rect position)
		{
			Vector3 m = Input.mousePosition;
			return Input.GetMouseButtonUp(0) && position.Contains(new Vector2(m.x, Screen.height - m.y));
		}
	}
}
