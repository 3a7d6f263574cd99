// Stand-in for UnityEngine.Camera (orthographic only): looks along +Z from its transform's position over the whole screen; Screen <-> World conversions.
namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public float depth;
		public int cullingMask = -1;

		/// <summary>The enabled camera tagged "MainCamera", else the first enabled camera.</summary>
		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (Camera cam in FindObjectsOfType<Camera>())
				{
					if (!cam.isActiveAndEnabled)
						continue;
					if (cam.CompareTag("MainCamera"))
						return cam;
					if (first == null)
						first = cam;
				}
				return first;
			}
		}

		/// <summary>The camera being rendered; there is no render pass here, so it is null as outside rendering in Unity.</summary>
		public static Camera current { get { return null; } }

		float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
		}

		/// <summary>position.z is the distance in front of the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 pos = transform.position;
			return new Vector3(pos.x + (position.x / Screen.width - 0.5f) * 2f * HalfWidth,
				pos.y + (position.y / Screen.height - 0.5f) * 2f * orthographicSize,
				pos.z + position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 pos = transform.position;
			return new Vector3(((position.x - pos.x) / (2f * HalfWidth) + 0.5f) * Screen.width,
				((position.y - pos.y) / (2f * orthographicSize) + 0.5f) * Screen.height,
				position.z - pos.z);
		}

		/// <summary>A ray along +Z from the camera plane through the screen point.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			position.z = 0f;
			return new Ray(ScreenToWorldPoint(position), Vector3.forward);
		}
	}
}
