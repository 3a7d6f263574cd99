// Stand-in for UnityEngine.LineRenderer: the points, widths and colours of a drawn line.
namespace UnityEngine
{
	public class LineRenderer : Renderer
	{
		/// <summary>
		/// Always two points here; Unity can change the count via positionCount.
		/// </summary>
		[SerializeField] Vector3[] positions = new Vector3[2];
		public bool useWorldSpace = true;
		public float startWidth = 1f;
		public float endWidth = 1f;
		public Color startColor = Color.white;
		public Color endColor = Color.white;

		public void SetPosition(int index, Vector3 position)
		{
			positions[index] = position;
		}

		public Vector3 GetPosition(int index)
		{
			return positions[index];
		}

		public void SetWidth(float start, float end)
		{
			startWidth = start;
			endWidth = end;
		}

		public void SetColors(Color start, Color end)
		{
			startColor = start;
			endColor = end;
		}
	}
}
