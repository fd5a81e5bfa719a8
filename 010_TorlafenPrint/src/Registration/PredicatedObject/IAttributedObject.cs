namespace Torlafen.Print.Registration.PredicatedObject
{
	/// <summary>
	/// A value that can be matched against attributes of any type
	/// </summary>
	public interface IAttributedObject<T>
	{
		T Value { get; }

		bool MatchesAttribute<TAttribute>(TAttribute value);
	}
}
