namespace Torlafen.Print.Registration.PredicatedObject
{
	/// <summary>
	/// Marker for predicates of any value type
	/// </summary>
	public interface IPredicate
	{
	}

	/// <summary>
	/// A test applied to a value of type T
	/// </summary>
	public interface IPredicate<T> : IPredicate
	{
		bool TestPredicate(T value);
	}
}
