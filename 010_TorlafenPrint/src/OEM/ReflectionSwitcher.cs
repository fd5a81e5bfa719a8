using System;
using System.Reflection;

namespace Torlafen.Print.OEM
{
    /// <summary>
    /// Model switch whose value for each enum member is the public property of the same name.
    /// A member with no such property gives the default value.
    /// </summary>
    public abstract class ReflectionSwitcher<TEnum, TValue> : Registration.CaseSwitcher<TEnum, TValue>
        where TEnum : Enum
    {
        protected override TValue GetEnumValue(TEnum value)
        {
            var property = GetType().GetProperty(value.ToString(), BindingFlags.Public | BindingFlags.Instance);
            return property == null ? default : (TValue)property.GetValue(this);
        }
    }
}
