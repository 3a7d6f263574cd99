/*
 * Namespace of the project's event ids; the scripts that import it use none of its names yet.
 */
namespace EgoEventId
{
}
