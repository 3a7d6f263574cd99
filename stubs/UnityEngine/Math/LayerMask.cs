// Stand-in for UnityEngine.LayerMask: a bit mask of layers, with a name table of Unity's built-in layers; unknown names get a free layer from 8 up.
namespace UnityEngine
{
	public struct LayerMask
	{
		static readonly string[] names = NewTable();

		int m_Mask;

		public int value { get { return m_Mask; } set { m_Mask = value; } }

		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
		public static implicit operator LayerMask(int intVal) { return new LayerMask { m_Mask = intVal }; }

		static string[] NewTable()
		{
			string[] t = new string[32];
			for (int i = 0; i < 32; i++) t[i] = "";
			t[0] = "Default"; t[1] = "TransparentFX"; t[2] = "Ignore Raycast"; t[4] = "Water"; t[5] = "UI";
			return t;
		}

		public static string LayerToName(int layer)
		{
			return layer >= 0 && layer < 32 ? names[layer] : "";
		}

		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName)) return -1;
			lock (names)
			{
				for (int i = 0; i < 32; i++) if (names[i] == layerName) return i;
				for (int i = 8; i < 32; i++) if (names[i] == "") { names[i] = layerName; return i; }
			}
			return -1;
		}

		public static int GetMask(params string[] layerNames)
		{
			int mask = 0;
			foreach (string n in layerNames)
			{
				int layer = NameToLayer(n);
				if (layer != -1) mask |= 1 << layer;
			}
			return mask;
		}

		public override string ToString() { return m_Mask.ToString(); }
	}
}
