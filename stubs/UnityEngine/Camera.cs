// Stand-in for UnityEngine's Camera (Unity 4.6 API): draws nothing, but its screen/viewport/world mappings are real and agree.
namespace UnityEngine
{
	/// <summary>
	/// Maps screen pixels, viewport fractions and world points into one another through the
	/// transform and the view's half extents.
	/// </summary>
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public float depth;
		public RenderTexture targetTexture;

		public static Camera main
		{
			get
			{
				Camera named = null;
				foreach (Object o in Object.FindObjectsOfType(typeof(Camera)))
				{
					Camera cam = (Camera)o;
					if (!cam.enabled || !cam.gameObject.activeInHierarchy)
					{
						continue;
					}
					if (cam.tag == "MainCamera")
					{
						return cam;
					}
					// Unlike Unity, which checks only the MainCamera tag, this stub falls back to
					// an active camera named "Main Camera".
					if (named == null && cam.gameObject.name == "Main Camera")
					{
						named = cam;
					}
				}
				return named;
			}
		}

		public int pixelWidth
		{
			// Always the full screen here; Unity's follows the viewport rect and targetTexture.
			get { return Screen.width; }
		}

		public int pixelHeight
		{
			get { return Screen.height; }
		}

		public float aspect
		{
			get { return Screen.height > 0 ? (float)Screen.width / Screen.height : 1f; }
		}

		public void Render()
		{
		}

		// Half extents of the view at the given depth along forward.
		void HalfExtents(float z, out float halfW, out float halfH)
		{
			halfH = orthographic ? orthographicSize : z * (float)System.Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			halfW = halfH * aspect;
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			Transform t = transform;
			float halfW, halfH;
			HalfExtents(position.z, out halfW, out halfH);
			return t.position + t.forward * position.z + t.right * ((position.x * 2f - 1f) * halfW) + t.up * ((position.y * 2f - 1f) * halfH);
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Transform t = transform;
			Vector3 d = position - t.position;
			float z = Vector3.Dot(d, t.forward);
			float halfW, halfH;
			HalfExtents(z, out halfW, out halfH);
			return new Vector3((Vector3.Dot(d, t.right) / halfW + 1f) * 0.5f, (Vector3.Dot(d, t.up) / halfH + 1f) * 0.5f, z);
		}

		public Vector3 ViewportToScreenPoint(Vector3 position)
		{
			return new Vector3(position.x * pixelWidth, position.y * pixelHeight, position.z);
		}

		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			return new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return ViewportToWorldPoint(ScreenToViewportPoint(position));
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			return ViewportToScreenPoint(WorldToViewportPoint(position));
		}

		public Ray ViewportPointToRay(Vector3 position)
		{
			position.z = nearClipPlane;
			Vector3 origin = ViewportToWorldPoint(position);
			Vector3 direction = orthographic ? transform.forward : origin - transform.position;
			return new Ray(origin, direction);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return ViewportPointToRay(ScreenToViewportPoint(position));
		}
	}
}
