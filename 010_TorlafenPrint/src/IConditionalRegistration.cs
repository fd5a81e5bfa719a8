namespace Torlafen.Print
{
    /// <summary>
    /// A printer registration whose constructed printer type is not guarenteed by the Driver Info, but must be additionally checked.
    /// </summary>
    /// <remarks>Mostly, a matter of checking the ini or something like it.</remarks>
    /// <typeparam name="TPrinter">Printer the registration produces.</typeparam>
    /// <typeparam name="TBase">
    /// Printer type that must be produced to use this registration,
    ///  when the matching Driver Info is present and we determine that
    /// we'd use the capabilities of <typeparamref name="TBase"/>.
    /// </typeparam>
    public interface IConditionalRegistration<out TPrinter, TBase> : IRegistration<TPrinter>
        where TPrinter : class, TBase, ITorlafenPrinter
        where TBase : class, ITorlafenPrinter
    {
        /// <summary>
        /// Whether or not the passed printer should be constructed as type <typeparamref name="TPrinter"/>.
        /// </summary>
        bool ShouldCreateSubType(TBase printer);
    }
}
