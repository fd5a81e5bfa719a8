/*
 * Adapts a Func<T, bool> to IPredicate<T>; TestPredicate simply invokes the stored function.
 */
using System;

namespace Torlafen.Print.Registration.PredicatedObject
{
	public class FuncPredicate<T>
		: IPredicate<T>
	{
		public FuncPredicate(Func<T, bool> predicateValue)
		{
			PredicateValue = predicateValue;
		}

		public Func<T, bool> PredicateValue { get; }

		public bool TestPredicate(T value) => PredicateValue.Invoke(value);
	}
}
