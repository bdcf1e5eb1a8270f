// Stand-in for the Unity engine: the built-in components (Camera, Renderer, MeshRenderer, MeshFilter,
// Collider, BoxCollider, ParticleSystem, AudioSource, Animation, TextMesh) and Physics/LayerMask. They keep
// their values; nothing is drawn, collided or played.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		private float m_Aspect = -1f;

		public float orthographicSize { get; set; } = 5f;

		public float fieldOfView { get; set; } = 60f;

		public bool orthographic { get; set; }

		public float nearClipPlane { get; set; } = 0.3f;

		public float depth { get; set; }

		public int cullingMask { get; set; } = -1;

		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

		public Rect pixelRect
		{
			get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); }
		}

		public float pixelWidth
		{
			get { return pixelRect.width; }
		}

		public float pixelHeight
		{
			get { return pixelRect.height; }
		}

		public float aspect
		{
			// A value above zero overrides the screen ratio until zero or less is set; Unity uses
			// ResetAspect for that.
			get { return m_Aspect > 0f ? m_Aspect : (pixelHeight == 0f ? 1f : pixelWidth / pixelHeight); }
			set { m_Aspect = value; }
		}

		public static Camera main
		{
			get
			{
				foreach (Camera c in allCameras)
				{
					if (c.CompareTag("MainCamera"))
					{
						return c;
					}
				}
				return null;
			}
		}

		public static Camera current
		{
			get { return null; }
		}

		public static Camera[] allCameras
		{
			get
			{
				List<Camera> list = new List<Camera>();
				foreach (Object o in Loop.FindObjects(typeof(Camera), false))
				{
					if (((Camera)o).enabled)
					{
						list.Add((Camera)o);
					}
				}
				return list.ToArray();
			}
		}

		// View space: x right, y up, z forward from the camera.
		private Vector3 ToViewport(Vector3 local)
		{
			if (orthographic)
			{
				float h = orthographicSize;
				float w = h * aspect;
				return new Vector3(local.x / (2f * w) + 0.5f, local.y / (2f * h) + 0.5f, local.z);
			}
			float tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float z = local.z == 0f ? 1E-05f : local.z;
			return new Vector3(local.x / (z * tan * aspect) * 0.5f + 0.5f, local.y / (z * tan) * 0.5f + 0.5f, local.z);
		}

		private Vector3 FromViewport(Vector3 v)
		{
			if (orthographic)
			{
				float h = orthographicSize;
				float w = h * aspect;
				return new Vector3((v.x - 0.5f) * 2f * w, (v.y - 0.5f) * 2f * h, v.z);
			}
			float tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector3((v.x - 0.5f) * 2f * v.z * tan * aspect, (v.y - 0.5f) * 2f * v.z * tan, v.z);
		}

		private Vector3 ToLocal(Vector3 world)
		{
			Transform t = transform;
			return Quaternion.Inverse(t.rotation) * (world - t.position);
		}

		private Vector3 ToWorld(Vector3 local)
		{
			Transform t = transform;
			return t.rotation * local + t.position;
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			return ToViewport(ToLocal(position));
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			return ToWorld(FromViewport(position));
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			return ViewportToScreenPoint(WorldToViewportPoint(position));
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return ViewportToWorldPoint(ScreenToViewportPoint(position));
		}

		public Vector3 ViewportToScreenPoint(Vector3 position)
		{
			Rect r = pixelRect;
			return new Vector3(r.x + position.x * r.width, r.y + position.y * r.height, position.z);
		}

		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			Rect r = pixelRect;
			return new Vector3(r.width == 0f ? 0f : (position.x - r.x) / r.width, r.height == 0f ? 0f : (position.y - r.y) / r.height, position.z);
		}

		public Ray ViewportPointToRay(Vector3 position)
		{
			if (orthographic)
			{
				Vector3 origin = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
				return new Ray(origin, transform.forward);
			}
			Vector3 far = ViewportToWorldPoint(new Vector3(position.x, position.y, 1f));
			// The perspective ray starts at the camera position; Unity starts it on the near clip
			// plane.
			return new Ray(transform.position, far - transform.position);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return ViewportPointToRay(ScreenToViewportPoint(position));
		}
	}

	public class Renderer : Component
	{
		private Material m_Material;

		private Material[] m_Materials;

		public bool enabled { get; set; } = true;

		public Material material
		{
			get
			{
				// Returns the shared material itself and creates one only when none is set; Unity
				// hands each renderer its own copy.
				if (m_Material == null)
				{
					m_Material = new Material();
				}
				return m_Material;
			}
			set { m_Material = value; }
		}

		public Material sharedMaterial
		{
			get { return m_Material; }
			set { m_Material = value; }
		}

		public Material[] materials
		{
			// Kept apart from material, so setting one leaves the other as it was; in Unity the
			// first entry is material.
			get { return m_Materials ?? (m_Material == null ? new Material[0] : new Material[] { m_Material }); }
			set { m_Materials = value; }
		}

		public string sortingLayerName { get; set; } = "Default";

		public int sortingOrder { get; set; }

		public Bounds bounds
		{
			// An empty box at the transform position; Unity gives the world bounds of what is
			// drawn.
			get { return new Bounds(transform.position, Vector3.zero); }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public sealed class MeshFilter : Component
	{
		public Mesh mesh { get; set; }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;

		public virtual Bounds bounds
		{
			get { return new Bounds(transform.position, Vector3.zero); }
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = Vector3.one;

		public Vector3 center { get; set; }

		public override Bounds bounds
		{
			get
			{
				Transform t = transform;
				Vector3 a = t.TransformPoint(center - size * 0.5f);
				Vector3 b = t.TransformPoint(center + size * 0.5f);
				Bounds result = new Bounds(a, Vector3.zero);
				// Only two opposite corners are enclosed, so a rotated box gets smaller bounds
				// than Unity's, which enclose all eight corners.
				result.Encapsulate(b);
				return result;
			}
		}
	}

	public struct RaycastHit
	{
		public Collider collider { get; set; }

		public Vector3 point { get; set; }

		public Vector3 normal { get; set; }

		public float distance { get; set; }

		public Transform transform
		{
			get { return collider == null ? null : collider.transform; }
		}
	}

	// No physics: rays hit nothing.
	public class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			return false;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			return false;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			return false;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
		{
			return false;
		}
	}

	public struct LayerMask
	{
		private static readonly string[] s_Names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

		private static readonly List<string> s_Extra = new List<string>();

		private int m_Mask;

		public int value
		{
			get { return m_Mask; }
			set { m_Mask = value; }
		}

		public static implicit operator int(LayerMask mask)
		{
			return mask.m_Mask;
		}

		public static implicit operator LayerMask(int intVal)
		{
			LayerMask m = new LayerMask();
			m.m_Mask = intVal;
			return m;
		}

		// The built-in layers keep their numbers; any other name gets the next free user layer (8 and up).
		public static int NameToLayer(string layerName)
		{
			// Unity returns -1 for a name the project does not define; here an unknown name joins
			// a shared list for good, and once 24 have joined, new names get -1.
			int i = Array.IndexOf(s_Names, layerName);
			if (i >= 0 && layerName != "")
			{
				return i;
			}
			if (string.IsNullOrEmpty(layerName))
			{
				return -1;
			}
			int j = s_Extra.IndexOf(layerName);
			if (j < 0)
			{
				if (s_Extra.Count >= 24)
				{
					return -1;
				}
				s_Extra.Add(layerName);
				j = s_Extra.Count - 1;
			}
			return 8 + j;
		}

		public static string LayerToName(int layer)
		{
			if (layer >= 0 && layer < s_Names.Length)
			{
				return s_Names[layer];
			}
			return layer >= 8 && layer - 8 < s_Extra.Count ? s_Extra[layer - 8] : "";
		}
	}

	public sealed class ParticleSystem : Component
	{
		private bool m_Playing;

		public float time { get; set; }

		public Color startColor { get; set; } = Color.white;

		public float startSize { get; set; } = 1f;

		public float startSpeed { get; set; } = 5f;

		public float duration { get; set; } = 5f;

		public bool loop { get; set; } = true;

		public bool isPlaying
		{
			get { return m_Playing; }
		}

		public bool isPaused { get; private set; }

		public void Play()
		{
			Play(true);
		}

		public void Play(bool withChildren)
		{
			// Nothing ever ends playback: time stays put, and a system with loop false plays until
			// Stop or Pause, unlike Unity.
			m_Playing = true;
			isPaused = false;
		}

		public void Stop()
		{
			Stop(true);
		}

		public void Stop(bool withChildren)
		{
			m_Playing = false;
			isPaused = false;
			time = 0f;
		}

		public void Pause()
		{
			Pause(true);
		}

		public void Pause(bool withChildren)
		{
			m_Playing = false;
			isPaused = true;
		}

		public void Clear()
		{
		}

		public void Clear(bool withChildren)
		{
		}
	}

	public sealed class AudioSource : Behaviour
	{
		private bool m_Playing;

		public AudioClip clip { get; set; }

		public bool loop { get; set; }

		public bool mute { get; set; }

		public float volume { get; set; } = 1f;

		public float pitch { get; set; } = 1f;

		public float time { get; set; }

		public bool isPlaying
		{
			get { return m_Playing && clip != null; }
		}

		public void Play()
		{
			m_Playing = true;
		}

		public void Play(ulong delay)
		{
			m_Playing = true;
		}

		public void Stop()
		{
			m_Playing = false;
		}

		public void Pause()
		{
			m_Playing = false;
		}

		public void PlayOneShot(AudioClip clip)
		{
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
		}
	}

	public sealed class Animation : Behaviour, IEnumerable
	{
		public bool isPlaying
		{
			get { return false; }
		}

		public bool Play()
		{
			return false;
		}

		public bool Play(string animation)
		{
			return false;
		}

		public void Stop()
		{
		}

		public void Stop(string name)
		{
		}

		public IEnumerator GetEnumerator()
		{
			return new object[0].GetEnumerator();
		}
	}

	public sealed class TextMesh : Component
	{
		public string text { get; set; } = "";

		public Color color { get; set; } = Color.white;

		public int fontSize { get; set; }
	}
}
