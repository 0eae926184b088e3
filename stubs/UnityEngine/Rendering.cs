// Stand-in of Unity's rendering objects: blank textures, materials and shaders, renderers with box bounds, lights,
// legacy particles and the camera's projection (a plain perspective model over the whole screen). Nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		internal Texture2D(string name) { this.name = name; width = 64; height = 64; }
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
		public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }
		public Texture GetTexture(string propertyName) { Texture t; return textures.TryGetValue(propertyName, out t) ? t : null; }
		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
		internal Vector2 GetTextureOffset(string propertyName) { Vector2 v; return offsets.TryGetValue(propertyName, out v) ? v : Vector2.zero; }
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
		public Bounds bounds { get { return Physics.WorldBox(transform, Vector3.zero, Vector3.one); } }
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class ParticleRenderer : Renderer { }

	public class Light : Behaviour
	{
		public Color color = Color.white;
	}

	public class LensFlare : Behaviour
	{
		public float brightness = 1;
		public Color color = Color.white;
	}

	public static class RenderSettings
	{
		public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1);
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
		public void Emit() { }
		public void Emit(int count) { }
	}
	public class EllipsoidParticleEmitter : ParticleEmitter { }
	public class MeshParticleEmitter : ParticleEmitter { }

	public class ParticleAnimator : Component
	{
		public float sizeGrow;
		public Vector3 force, rndForce, worldRotationAxis, localRotationAxis;
		public float damping = 1;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public float nearClipPlane = 0.3f;
		public float depth;
		public int cullingMask = -1;
		float fixedAspect = -1;
		public float aspect { get { return fixedAspect > 0 ? fixedAspect : (float)Screen.width / Screen.height; } set { fixedAspect = value; } }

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

		// Half extents of the view at distance 1.
		Vector2 HalfView()
		{
			float h = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector2(h * aspect, h);
		}
		static Vector2 Ndc(Vector3 screen) { return new Vector2(screen.x / Screen.width * 2 - 1, screen.y / Screen.height * 2 - 1); }

		// Screen pixels have a bottom-left origin; the ray starts on the near plane.
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector2 n = Ndc(position), h = HalfView();
			Vector3 dir = transform.rotation * new Vector3(n.x * h.x, n.y * h.y, 1);
			return new Ray(transform.position + dir * nearClipPlane, dir);
		}
		// x, y in pixels (bottom-left origin), z the distance in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			Vector2 h = HalfView();
			float d = Math.Abs(local.z) < 1e-6f ? 1e-6f : local.z;
			return new Vector3((local.x / (d * h.x) + 1) / 2 * Screen.width, (local.y / (d * h.y) + 1) / 2 * Screen.height, local.z);
		}
		// The point at distance position.z in front of the camera under that screen pixel.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector2 n = Ndc(position), h = HalfView();
			return transform.position + transform.rotation * new Vector3(n.x * h.x * position.z, n.y * h.y * position.z, position.z);
		}
	}
}
