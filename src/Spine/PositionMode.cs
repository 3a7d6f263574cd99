/*
 * Two position modes, with Fixed as zero and therefore the default.
 */
namespace Spine
{

	public enum PositionMode {
		Fixed, Percent
	}
}
