/*
 * Extends IRegistration with ShouldCreateSubType, a test on a TBase printer; TPrinter must derive
 * from TBase.
 */
namespace Torlafen.Print.Registration
{
  public interface IConditionalRegistration<out TPrinter, TBase> : IRegistration<TPrinter>
      where TPrinter : class, TBase, ITorlafenPrinter
      where TBase : class, ITorlafenPrinter
  {
    bool ShouldCreateSubType(TBase printer);
  }
}
