/*
 * Reflection helpers that find constructors, close generic definitions with type arguments, and
 * test whether a type is a construction of an open generic type. InstanceType and StaticType both
 * pass through EnforceGenericType. It closes the type when arguments are given and throws if the
 * result is still open.
 */
using JetBrains.Annotations;
using System;
using System.Linq;
using System.Reflection;

namespace Torlafen.Common.Dynamic
{
    public static class ReflectionHelper
    {
        [Pure]
        public static ConstructorInfo Constructor(this Type t, params Type[] arguments)
        {
            // Finds only a public instance constructor whose parameter types match exactly, and
            // returns null when none matches.
            return t.GetConstructor(arguments);
        }

        public static Type InstanceType<TType>(params Type[] genericArgs)
        {
            return EnforceGenericType(typeof(TType), genericArgs);
        }

        public static Boolean IsAssignableToGeneric(Type type, Type genericBase)
        {
            if (!type.IsGenericType) return false;
            // Only open definitions are accepted, because genericBase is closed below or compared
            // with a definition.
            if (genericBase.IsConstructedGenericType) return false;

            // Closes genericBase with the type's own arguments. For example, List<int> with
            // IEnumerable<> tests IEnumerable<int>, which gives true. If genericBase takes a
            // different number of parameters, MakeGenericType throws.
            Type genericBaseG = genericBase.MakeGenericType(type.GetGenericArguments());
            return genericBaseG.IsAssignableFrom(type);
        }

        public static Boolean IsInstanceOfGeneric(Type type, Type genericBase)
        {
            if (!type.IsGenericType) return false;
            if (genericBase.IsConstructedGenericType) return false;

            // Compares definitions, so List<int> against List<> is true.
            return type.GetGenericTypeDefinition().Equals(genericBase);
        }

        [CanBeNull]
        [Pure]
        public static Type MatchOpenInterface(Type sourceType, Type genericInterface)
        {

            // GetInterfaces does not include the type itself, so the type is checked first.
            if (IsInstanceOfGeneric(sourceType, genericInterface)) return sourceType;

            Type[] interfaces = sourceType.GetInterfaces();

            // GetInterfaces has no fixed order. A type that implements two constructions, such as
            // IEnumerable<int> and IEnumerable<string>, may return either one.
            return interfaces.Where(t => IsInstanceOfGeneric(t, genericInterface)).FirstOrDefault();
        }

        [Pure]
        public static ConstructorInfo MostConstrainedConstructor(this Type t)
        {
            // Picks the public constructor with the most parameters. First throws when there is no
            // public constructor.
            return t.GetConstructors().OrderByDescending(cs => cs.GetParameters().Length).First();
        }

        public static Type StaticType(string typename, params Type[] genericArgs)
        {
            // With throwOnError set to true, an unknown name throws instead of returning null.
            return EnforceGenericType(Type.GetType(typename, true), genericArgs);
        }

        private static Type EnforceGenericType(Type t, Type[] genericArgs)
        {
            if (genericArgs.Length > 0)
            {
                t = t.MakeGenericType(genericArgs);
            }

            // For example, a generic definition passed with no arguments ends here and throws.
            if (t.IsGenericType && t.ContainsGenericParameters)
            {
                throw new InvalidOperationException("Type was generic but not constructed completely. Please provide generic type arguments.");
            }

            return t;
        }
    }
}
