/*
 * Body states Idle, Running and Jumping, numbered 0 to 2.
 */
namespace Spine.Unity.Examples
{
    public enum SpineBeginnerBodyState
    {
        Idle = 0,
        Running,
        Jumping,
    }
}
