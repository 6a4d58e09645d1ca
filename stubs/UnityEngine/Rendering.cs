// Stand-in for the Unity engine: rendering (Camera, Renderer, TrailRenderer, Material, Texture, Texture2D, RenderTexture, LayerMask); values are held, nothing is drawn
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5f;
		public float fieldOfView = 60f;
		public int cullingMask = -1;
		public RenderTexture targetTexture;

		// The enabled camera tagged "MainCamera" (else the first enabled camera, as a scene without tags has one camera).
		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (Camera c in EngineLoop.AllComponents<Camera>())
				{
					if (!c.enabled)
						continue;
					if (c.CompareTag("MainCamera"))
						return c;
					if (first == null)
						first = c;
				}
				return first;
			}
		}

		float pixelWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
		float pixelHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }
		float aspect { get { return pixelWidth / pixelHeight; } }

		// Half the height of the view, in world units, at distance z in front of the camera.
		float HalfHeightAt(float z)
		{
			return orthographic ? orthographicSize : z * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
		}

		// Screen pixels (origin bottom left), z = world units in front of the camera.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float halfH = HalfHeightAt(position.z);
			float halfW = halfH * aspect;
			Vector3 local = new Vector3((position.x / pixelWidth * 2f - 1f) * halfW, (position.y / pixelHeight * 2f - 1f) * halfH, position.z);
			return transform.position + transform.rotation * local;
		}

		// Draws nothing.
		public void Render()
		{
		}
	}

	public class Renderer : Component
	{
		// The renderer's own copy made by `material`: not carried over when the object is cloned, as in the engine.
		static readonly ConditionalWeakTable<Renderer, Material> ownCopies = new ConditionalWeakTable<Renderer, Material>();

		public bool enabled = true;
		public Material sharedMaterial;

		// The first use gives this renderer its own copy of the shared material.
		public Material material
		{
			get
			{
				Material m;
				if (ownCopies.TryGetValue(this, out m) && ReferenceEquals(m, sharedMaterial))
					return m;
				m = sharedMaterial != null ? new Material(sharedMaterial) : new Material();
				ownCopies.Remove(this);
				ownCopies.Add(this, m);
				sharedMaterial = m;
				return m;
			}
			// Used directly as this renderer's own material.
			set
			{
				sharedMaterial = value;
				ownCopies.Remove(this);
				if (value != null)
					ownCopies.Add(this, value);
			}
		}

		public Material[] materials
		{
			get { return new Material[] { material }; }
			set { sharedMaterial = value != null && value.Length > 0 ? value[0] : null; }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class TrailRenderer : Renderer
	{
		public float startWidth = 1f;
		public float endWidth = 1f;
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		readonly Dictionary<string, Vector2> textureOffsets = new Dictionary<string, Vector2>();

		public Material()
		{
		}

		public Material(Material source)
		{
			if (source == null)
				return;
			name = source.name;
			color = source.color;
			mainTexture = source.mainTexture;
			foreach (KeyValuePair<string, Vector2> kv in source.textureOffsets)
				textureOffsets[kv.Key] = kv.Value;
		}

		public void SetTextureOffset(string propertyName, Vector2 offset)
		{
			textureOffsets[propertyName] = offset;
		}
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public enum TextureFormat
	{
		Alpha8 = 1,
		ARGB4444 = 2,
		RGB24 = 3,
		RGBA32 = 4,
		ARGB32 = 5
	}

	public class Texture2D : Texture
	{
		// A blank placeholder texture.
		public Texture2D()
		{
		}

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
		}

		// Copies from the active render target; there are no pixels here.
		public void ReadPixels(Rect source, int destX, int destY)
		{
		}
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active;
		public int depth;

		public RenderTexture(int width, int height, int depth)
		{
			this.width = width;
			this.height = height;
			this.depth = depth;
		}
	}

	public struct LayerMask
	{
		static readonly List<string> layerNames = new List<string>
		{
			"Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", ""
		};

		public int value;

		public static implicit operator int(LayerMask mask) { return mask.value; }

		public static implicit operator LayerMask(int value)
		{
			LayerMask m;
			m.value = value;
			return m;
		}

		// The engine's layers, then each layer name the project uses gets the next user layer (8..31) on first use.
		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName))
				return -1;
			int i = layerNames.IndexOf(layerName);
			if (i >= 0)
				return i;
			if (layerNames.Count >= 32)
				return -1;
			layerNames.Add(layerName);
			return layerNames.Count - 1;
		}
	}
}
