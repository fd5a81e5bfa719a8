/*
 * Holds a value together with a list of predicates that may test different attribute types.
 */
using System.Collections.Generic;
using System.Linq;

namespace Torlafen.Print.Registration.PredicatedObject
{
	/// <summary>
	/// Helper class that implements predicated access to type T
	/// </summary>
	public class PredicateAttributedObject<T> :
		IAttributedObject<T>
	{
		private List<IPredicate> PredicateCollection { get; } = new List<IPredicate>();

		public PredicateAttributedObject(T value)
		{
			Value = value;
		}

		public IReadOnlyList<IPredicate> Predicates => PredicateCollection;

		public T Value { get; }

		/// <summary>
		/// Only predicates implementing IPredicate&lt;TAttribute&gt; are tested. It returns true if
		/// any of them passes, and false when none of that type exists.
		/// </summary>
		public bool MatchesAttribute<TAttribute>(TAttribute value) =>
			PredicateCollection.OfType<IPredicate<TAttribute>>()
				.Where(p => p.TestPredicate(value))
				.ToList()
				.Count > 0;

		/// <summary>
		/// Returns this for chaining; duplicate predicates are kept.
		/// </summary>
		public PredicateAttributedObject<T> RegisterPredicate<TPredicate>(IPredicate<TPredicate> predicate)
		{
			PredicateCollection.Add(predicate);
			return this;
		}
	}
}
