namespace Microsoft.CodeAnalysis
{
    /// <summary>
    /// Indicates that the compiler created a declaration.
    /// </summary>
    internal sealed class EmbeddedAttribute : System.Attribute
    {
    }
}
