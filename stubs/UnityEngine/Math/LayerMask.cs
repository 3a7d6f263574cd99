// Stand-in for UnityEngine.LayerMask: a bit mask of layers (bit n set = layer n included).
namespace UnityEngine
{
	public struct LayerMask
	{
		int m_Mask;

		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
		public static implicit operator LayerMask(int intVal) { return new LayerMask { m_Mask = intVal }; }

		public override string ToString() { return m_Mask.ToString(); }
	}
}
