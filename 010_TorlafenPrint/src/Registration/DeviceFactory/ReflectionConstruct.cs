/*
 * Calls a supplied constructor delegate, or, when it is null, creates T through reflection.
 */
using System.Reflection;

namespace Torlafen.Print.Registration.DeviceFactory
{
	public static class ReflectionConstruct
	{
		/// <summary>
		/// The delegate's generic arguments decide which constructor signature reflection looks
		/// for.
		/// </summary>
		public static T CoerceDelegate<T1, T2, T>(System.Func<T1, T2, T> maybeFunc, T1 arg1, T2 arg2)
			=> (maybeFunc ?? Invoke<T1, T2, T>)(arg1, arg2);

		public static T CoerceDelegate<T1, T2, T3, T4, T>(
			System.Func<T1, T2, T3, T4, T> maybeFunc,
			T1 arg1,
			T2 arg2,
			T3 arg3,
			T4 arg4)
			=> (maybeFunc ?? Invoke<T1, T2, T3, T4, T>)(arg1, arg2, arg3, arg4);

		public static T Invoke<T1, T2, T>(T1 arg1, T2 arg2)
		{
			// GetConstructor matches public instance constructors whose parameter types equal the
			// generic arguments exactly, not the runtime types of the arguments. With no match, c
			// is null and the next line throws NullReferenceException.
			ConstructorInfo c = typeof(T).GetConstructor(new[] { typeof(T1), typeof(T2) });
			return (T)c.Invoke(new object[] { arg1, arg2 });
		}

		public static T Invoke<T, T1, T2, T3>(T value, T1 arg1, T2 arg2, T3 arg3)
		{
			ConstructorInfo c = typeof(T).GetConstructor(new[] { typeof(T1), typeof(T2), typeof(T3) });
			return (T)c.Invoke(new object[] { arg1, arg2, arg3 });
		}

		public static T Invoke<T1, T2, T3, T4, T>(
			T1 arg1,
			T2 arg2,
			T3 arg3,
			T4 arg4)
		{
			ConstructorInfo c = typeof(T).GetConstructor(new[] { typeof(T1), typeof(T2), typeof(T3), typeof(T4) });
			return (T)c.Invoke(new object[] { arg1, arg2, arg3, arg4 });
		}
	}
}
