// Stand-in of Unity's rendering objects: blank textures, materials and shaders, renderers with box bounds, lights,
// legacy particles and the camera's projection (a plain perspective or orthographic model). Nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	public class Texture2D : Texture
	{
		Color[] pixels;
		public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		internal Texture2D(string name) { this.name = name; width = 64; height = 64; pixels = new Color[0]; }
		public Color GetPixel(int x, int y) { return pixels.Length == 0 ? Color.white : pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)]; }
		public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height && pixels.Length > 0) pixels[y * width + x] = c; }
		public void Apply() { }
	}

	public class Shader : Object
	{
		public static Shader Find(string name) { Shader s = new Shader(); s.name = name; return s; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public Color color = Color.white;
		public Shader shader;
		public Material(Shader shader) { this.shader = shader; name = shader == null ? "" : shader.name; }
		public Material(Material source) { shader = source.shader; color = source.color; name = source.name; foreach (var kv in source.textures) textures[kv.Key] = kv.Value; }
		internal Material(string name) { this.name = name; }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }
		public Texture GetTexture(string propertyName) { Texture t; return textures.TryGetValue(propertyName, out t) ? t : null; }
		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
		public Vector2 GetTextureOffset(string propertyName) { Vector2 v; return offsets.TryGetValue(propertyName, out v) ? v : Vector2.zero; }
		public void SetColor(string propertyName, Color c) { if (propertyName == "_Color") color = c; }
		public Color GetColor(string propertyName) { return color; }
	}

	public class Mesh : Object { }
	public class Font : Object { }

	public class MeshFilter : Component
	{
		public Mesh mesh;
		public Mesh sharedMesh;
	}

	// A renderer's bounds are the unit box of its transform (there are no meshes).
	public class Renderer : Component
	{
		public bool enabled = true;
		public bool castShadows = true;
		public bool receiveShadows = true;
		Material[] mats = new Material[0];
		public Material sharedMaterial { get { return mats.Length > 0 ? mats[0] : null; } set { if (mats.Length == 0) mats = new Material[1]; mats[0] = value; } }
		public Material material
		{
			get { if (mats.Length == 0 || mats[0] == null) sharedMaterial = new Material(name); return mats[0]; }
			set { sharedMaterial = value; }
		}
		public Material[] materials { get { for (int i = 0; i < mats.Length; i++) if (mats[i] == null) mats[i] = new Material(name); return mats; } set { mats = value ?? new Material[0]; } }
		public Material[] sharedMaterials { get { return mats; } set { mats = value ?? new Material[0]; } }
		public bool isVisible { get { return enabled && gameObject.activeSelf; } }
		public Bounds bounds { get { return Physics.WorldBox(transform, Vector3.zero, Vector3.one); } }
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class ParticleRenderer : Renderer { }
	public class LineRenderer : Renderer { }

	public enum LightType { Spot, Directional, Point }

	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1;
		public float range = 10;
		public LightType type = LightType.Point;
	}

	public class LensFlare : Behaviour
	{
		public float brightness = 1;
		public Color color = Color.white;
	}

	public static class RenderSettings
	{
		public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1);
		public static bool fog;
		public static Color fogColor = Color.gray;
	}

	public static class Gizmos
	{
		// Gizmos are editor drawings; the stand-in draws nothing.
		public static Color color = Color.white;
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
	}

	public static class LayerMask
	{
		// Unity's built-in layers and the game's own user layers.
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "", "", "", "HouseLayer", "Overlay" };
		public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
		public static string LayerToName(int layer) { return layer >= 0 && layer < names.Length ? names[layer] : ""; }
	}

	// Legacy particles: emission settings are kept; no particles are simulated, so particleCount stays 0.
	public class ParticleEmitter : Component
	{
		public bool enabled = true;
		public bool emit = true;
		public float minEmission = 50, maxEmission = 50;
		public float minEnergy = 1, maxEnergy = 1;
		public float minSize = 0.1f, maxSize = 0.1f;
		public bool useWorldSpace = true;
		public Vector3 worldVelocity, localVelocity, rndVelocity;
		public float emitterVelocityScale = 0.05f;
		public int particleCount { get { return 0; } }
		public void Emit() { }
		public void Emit(int count) { }
		public void ClearParticles() { }
	}
	public class EllipsoidParticleEmitter : ParticleEmitter { }
	public class MeshParticleEmitter : ParticleEmitter { }

	public class ParticleAnimator : Component
	{
		public float sizeGrow;
		public bool autodestruct;
		public bool doesAnimateColor = true;
		public Vector3 force, rndForce, worldRotationAxis, localRotationAxis;
		public float damping = 1;
	}

	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000;
		public bool orthographic;
		public float orthographicSize = 5;
		public float depth;
		public int cullingMask = -1;
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 1);
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public Rect rect = new Rect(0, 0, 1, 1);
		float fixedAspect = -1;
		public float aspect { get { return fixedAspect > 0 ? fixedAspect : (float)Screen.width / Screen.height; } set { fixedAspect = value; } }
		public void ResetAspect() { fixedAspect = -1; }
		public Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }
		public float pixelWidth { get { return pixelRect.width; } }
		public float pixelHeight { get { return pixelRect.height; } }

		// The enabled camera tagged MainCamera; else the first enabled camera.
		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (Object o in World.FindObjectsOfType(typeof(Camera)))
				{
					Camera c = (Camera)o;
					if (!c.enabled) continue;
					if (c.gameObject.tag == "MainCamera") return c;
					if (first == null) first = c;
				}
				return first;
			}
		}
		public static Camera[] allCameras { get { return (Camera[])World.FindObjectsOfType(typeof(Camera)); } }

		// Half extents of the view at distance 1 (perspective) or absolute (orthographic).
		Vector2 HalfView()
		{
			float h = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector2(h * aspect, h);
		}
		Vector2 Ndc(Vector3 screen)
		{
			Rect r = pixelRect;
			return new Vector2((screen.x - r.x) / r.width * 2 - 1, (screen.y - r.y) / r.height * 2 - 1);
		}
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector2 n = Ndc(position), h = HalfView();
			Quaternion rot = transform.rotation;
			if (orthographic)
				return new Ray(transform.position + rot * new Vector3(n.x * h.x, n.y * h.y, nearClipPlane), rot * Vector3.forward);
			Vector3 dir = rot * new Vector3(n.x * h.x, n.y * h.y, 1);
			return new Ray(transform.position + dir * nearClipPlane, dir);
		}
		// x, y in pixels (bottom-left origin), z the distance in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			Vector2 h = HalfView();
			float d = orthographic ? 1 : local.z;
			if (Math.Abs(d) < 1e-6f) d = 1e-6f;
			float nx = local.x / (d * h.x), ny = local.y / (d * h.y);
			Rect r = pixelRect;
			return new Vector3(r.x + (nx + 1) / 2 * r.width, r.y + (ny + 1) / 2 * r.height, local.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector2 n = Ndc(position), h = HalfView();
			float d = orthographic ? 1 : position.z;
			Vector3 local = new Vector3(n.x * h.x * d, n.y * h.y * d, position.z);
			return transform.position + transform.rotation * local;
		}
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 s = WorldToScreenPoint(position);
			Rect r = pixelRect;
			return new Vector3((s.x - r.x) / r.width, (s.y - r.y) / r.height, s.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			Rect r = pixelRect;
			return ScreenToWorldPoint(new Vector3(r.x + position.x * r.width, r.y + position.y * r.height, position.z));
		}
		public Ray ViewportPointToRay(Vector3 position)
		{
			Rect r = pixelRect;
			return ScreenPointToRay(new Vector3(r.x + position.x * r.width, r.y + position.y * r.height, 0));
		}
	}
}
