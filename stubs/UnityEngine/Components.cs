// Stands in for the Unity engine: cameras, renderers, colliders and raycasts, GUI textures and
// texts, sounds (printed as a line naming the clip) and blank placeholder art.
using System;
using System.Linq;
using N = System.Numerics;

namespace UnityEngine
{
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class AudioClip : Object { }
	public class GUISkin : Object { }
	public class GUIStyle { }
	public class ParticleEmitter : Component { }
	public class TextMesh : Component { public string text = ""; }
	public class GUIText : Behaviour { public string text = ""; }
	public class Collider : Component { }
	public class BoxCollider : Collider { }

	public class Material : Object
	{
		public Vector2 mainTextureScale = Vector2.one;
		public Vector2 mainTextureOffset = Vector2.zero;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Rect pixelInset;

		// transform.position is the point in the viewport (0..1); pixelInset is added in pixels.
		public Rect GetScreenRect()
		{
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}

		public bool HitTest(Vector3 screenPosition)
		{
			return GetScreenRect().Contains(screenPosition);
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;

		public void Play()
		{
			// A muted source prints nothing here, whereas Unity still plays it at zero volume.
			if (!mute)
				PlayClipAtPoint(clip, transform.position);
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			Console.WriteLine("Sound: " + (clip == null ? "none" : clip.name));
		}
	}

	// A perspective camera looking along its forward (z) axis.
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public float orthographicSize = 5;

		public static Camera main
		{
			get
			{
				return EngineStandIn.mObjects.Where(g => g.IsRunning && g.tag == "MainCamera")
					.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
			}
		}

		float TanHalf { get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }
		float Aspect { get { return (float)Screen.width / Screen.height; } }

		/// <summary>
		/// Always perspective over the whole screen; Unity uses orthographicSize for orthographic
		/// cameras.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			float nx = position.x / Screen.width * 2 - 1, ny = position.y / Screen.height * 2 - 1;
			Vector3 local = new Vector3(nx * TanHalf * Aspect, ny * TanHalf, 1);
			return new Ray(transform.position, new Vector3(N.Vector3.Normalize((transform.rotation * local).Num)));
		}

		// z is the distance in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = transform.rotation.Inverse() * (position - transform.position);
			return new Vector3((local.x / (local.z * TanHalf * Aspect) + 1) / 2 * Screen.width,
				(local.y / (local.z * TanHalf) + 1) / 2 * Screen.height, local.z);
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
	}

	public static class Physics
	{
		// The nearest active box collider the ray meets: a unit box at its transform, sized by its scale.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit { distance = float.MaxValue };
			// Only box colliders count here, each a unit box whatever its size and center, and no
			// layer mask applies; a ray starting inside a box hits it at distance 0, while Unity
			// skips colliders the ray starts inside.
			foreach (GameObject go in EngineStandIn.mObjects.Where(g => g.IsRunning))
			{
				BoxCollider box = go.GetComponent<BoxCollider>();
				N.Matrix4x4 inverse;
				if (box == null || !N.Matrix4x4.Invert(go.transform.World, out inverse))
					continue;
				N.Vector3 o = N.Vector3.Transform(ray.origin.Num, inverse), d = N.Vector3.TransformNormal(ray.direction.Num, inverse);
				float near = 0, far = distance;
				for (int axis = 0; axis < 3 && near <= far; axis++)
				{
					float t1 = (-0.5f - o[axis]) / d[axis], t2 = (0.5f - o[axis]) / d[axis];
					if (float.IsNaN(t1) || float.IsNaN(t2)) { near = far + 1; break; }
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near <= far && near < hitInfo.distance)
					hitInfo = new RaycastHit { collider = box, distance = near };
			}
			return hitInfo.collider != null;
		}
	}
}
