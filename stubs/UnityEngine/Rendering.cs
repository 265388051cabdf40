// Part of the stand-in for the Unity engine: cameras, renderers, materials, textures, sprites, fonts,
// particles, animation and text meshes. There is no renderer: these only keep their values
// (the camera also computes rays and screen points).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;

		float aspect
		{
			get { return (float)Screen.width / Screen.height; }
		}

		/// <summary>A ray from the near plane through the screen point (pixels, origin bottom left).</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			float nx = position.x / Screen.width * 2f - 1f;
			float ny = position.y / Screen.height * 2f - 1f;
			Transform t = transform;
			Quaternion r = t.rotation;
			if (orthographic)
			{
				Vector3 local = new Vector3(nx * orthographicSize * aspect, ny * orthographicSize, nearClipPlane);
				return new Ray(t.position + r * local, r * new Vector3(0f, 0f, 1f));
			}
			float tanHalf = (float)Math.Tan(fieldOfView * Math.PI / 360.0);
			Vector3 dir = new Vector3(nx * tanHalf * aspect, ny * tanHalf, 1f);
			Vector3 worldDir = r * dir;
			return new Ray(t.position + worldDir * nearClipPlane, worldDir);
		}

		/// <summary>Screen pixels of a world point; z is the distance along the camera's forward axis.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Transform t = transform;
			Vector3 local = Quaternion.Inverse(t.rotation) * (position - t.position);
			float sx;
			float sy;
			if (orthographic)
			{
				sx = local.x / (orthographicSize * aspect);
				sy = local.y / orthographicSize;
			}
			else
			{
				float tanHalf = (float)Math.Tan(fieldOfView * Math.PI / 360.0);
				sx = local.x / (local.z * tanHalf * aspect);
				sy = local.y / (local.z * tanHalf);
			}
			return new Vector3((sx + 1f) * 0.5f * Screen.width, (sy + 1f) * 0.5f * Screen.height, local.z);
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material[] shared = new Material[0];
		[NonSerialized] bool instanced;

		public Material sharedMaterial
		{
			get { return shared.Length > 0 ? shared[0] : null; }
			set
			{
				shared = new Material[] { value };
				instanced = false;
			}
		}

		/// <summary>This renderer's own copy of its material, made on first use as in Unity.</summary>
		public Material material
		{
			get
			{
				Instance();
				return sharedMaterial;
			}
			set
			{
				shared = new Material[] { value };
				instanced = true;
			}
		}

		void Instance()
		{
			if (instanced)
			{
				return;
			}
			for (int i = 0; i < shared.Length; i++)
			{
				if (shared[i] != null)
				{
					Material copy = new Material(shared[i]);
					copy.name = shared[i].name + " (Instance)";
					shared[i] = copy;
				}
			}
			instanced = true;
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class Material : Object
	{
		public Texture mainTexture;
		Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public Material(Material source)
		{
			name = source.name;
			mainTexture = source.mainTexture;
			colors = new Dictionary<string, Color>(source.colors);
		}

		internal Material()
		{
		}

		public void SetColor(string name, Color value)
		{
			colors[name] = value;
		}

		internal override Object CloneAsset()
		{
			return new Material(this);
		}
	}

	public class Texture : Object
	{
		public int width;
		public int height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture;

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			Sprite s = new Sprite();
			s.texture = texture;
			s.name = texture != null ? texture.name : "";
			return s;
		}
	}

	public class Font : Object
	{
	}

	public static class RenderSettings
	{
		public static Material skybox;
	}

	public class TextMesh : Component
	{
		public string text = "";
		public TextAlignment alignment;
		public TextAnchor anchor;
		public int fontSize;
	}

	public class AnimationClip : Object
	{
		public float length;
	}

	/// <summary>Legacy animation: Play marks its clip playing for the clip's length (scaled time).</summary>
	public class Animation : Behaviour
	{
		public AnimationClip clip;
		[NonSerialized] string playing;
		[NonSerialized] float playEnd;

		public bool isPlaying
		{
			get { return playing != null && Time.time < playEnd; }
		}

		public bool Play()
		{
			if (clip == null)
			{
				return false;
			}
			playing = clip.name;
			playEnd = Time.time + clip.length;
			return true;
		}

		public bool IsPlaying(string name)
		{
			return isPlaying && playing == name;
		}
	}

	/// <summary>
	/// Plays its one looping clip of clipLength seconds in scaled time times speed; each event that the
	/// clip passes is sent as a message to the object's behaviours, as Unity's animation events are.
	/// </summary>
	public class Animator : Behaviour
	{
		public float speed = 1f;
		public float clipLength;
		public List<AnimationEvent> events = new List<AnimationEvent>();
		[NonSerialized] float clipTime;

		internal static void Step()
		{
			foreach (GameObject go in Host.objects.ToArray())
			{
				foreach (Component c in go.components.ToArray())
				{
					Animator animator = c as Animator;
					if (animator != null && !animator.destroyed && animator.enabled && go.activeInHierarchy && animator.clipLength > 0f)
					{
						animator.Advance();
					}
				}
			}
		}

		void Advance()
		{
			float from = clipTime;
			float to = clipTime + Time.deltaTime * speed;
			clipTime = to % clipLength;
			foreach (AnimationEvent e in events)
			{
				if ((from < e.time && e.time <= to) || (from < e.time + clipLength && e.time + clipLength <= to))
				{
					Host.SendToObject(gameObject, e.functionName);
				}
			}
		}
	}

	/// <summary>An animation clip's event: the message sent when the clip passes its time.</summary>
	[Serializable]
	public class AnimationEvent
	{
		public float time;
		public string functionName;
	}

	public struct GradientColorKey
	{
		public Color color;
		public float time;
	}

	public struct GradientAlphaKey
	{
		public float alpha;
		public float time;
	}

	public class Gradient
	{
		public GradientColorKey[] colorKeys = new GradientColorKey[0];
		public GradientAlphaKey[] alphaKeys = new GradientAlphaKey[0];

		public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys)
		{
			this.colorKeys = (GradientColorKey[])colorKeys.Clone();
			this.alphaKeys = (GradientAlphaKey[])alphaKeys.Clone();
		}
	}

	public class ParticleSystem : Component
	{
		/// <summary>Writes through to its particle system, as in Unity.</summary>
		public struct MainModule
		{
			internal ParticleSystem system;

			public MinMaxGradient startColor
			{
				get { return system.startColorValue; }
				set { system.startColorValue = value; }
			}
		}

		public struct MinMaxGradient
		{
			public Gradient gradient;

			public MinMaxGradient(Gradient gradient)
			{
				this.gradient = gradient;
			}

			public static implicit operator MinMaxGradient(Gradient gradient)
			{
				return new MinMaxGradient(gradient);
			}
		}

		internal MinMaxGradient startColorValue;

		public MainModule main
		{
			get
			{
				MainModule m = new MainModule();
				m.system = this;
				return m;
			}
		}
	}

	/// <summary>Legacy particle emitter: keeps emit and counts Emit calls.</summary>
	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public int emitCount;

		public void Emit()
		{
			emitCount++;
		}
	}
}
