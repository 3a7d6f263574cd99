namespace Spine
{

	public interface IConstraint : IUpdatable {
		/// <returns>An integer that determines the order in which the constraint is applied.</returns>
		int Order { get; }
	}
}
