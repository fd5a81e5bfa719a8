#if Embedded && !System_Runtime_CompilerServices_IsReadOnlyAttribute

namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// Gives the compiler a hint that a struct is readonly and should always produce an efficient readonly copy
    /// when used with "in" parameters.
    /// </summary>
    internal sealed class IsReadOnlyAttribute : Attribute
    {
        /// <summary>
        /// Creates an instance of the <see cref="IsReadOnlyAttribute"/> attribute.
        /// </summary>
        public IsReadOnlyAttribute()
        {
        }
    }
}

#endif
