// Stand-in for UnityEngine.Material: a named material asset (nothing is shaded here).
namespace UnityEngine
{
	public class Material : Object
	{
	}
}
