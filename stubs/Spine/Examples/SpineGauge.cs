// Stand-in for Spine's example SpineGauge: holds the fill fraction (0..1) its caller sets; nothing is drawn.
using UnityEngine;

namespace Spine.Unity.Examples
{
	public class SpineGauge : MonoBehaviour
	{
		public float fillPercent;
	}
}
