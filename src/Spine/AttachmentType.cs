/*
 * Six attachment kinds with explicit values numbered 0 to 5.
 */
namespace Spine
{

    public enum AttachmentType
    {
        Region = 0,
        Boundingbox = 1,
        Mesh = 2,
        Linkedmesh = 3,
        Path = 4,
        skinnedmesh = 5
    }
}
