using System;

namespace Torlafen.Print.Registration
{
	/// <summary>
	/// Models a subtype registration
	/// </summary>
	/// <typeparam name="TPrinter">The subtype defined by this state</typeparam>
	/// <typeparam name="TBase">The type that this type inherits from</typeparam>
	public class SubTypeRegistration < TPrinter, TBase > 
		: PrinterRegistration < TPrinter > , IConditionalRegistration< TPrinter, TBase > 
		where TPrinter : class, TBase, ITorlafenPrinter
		where TBase : class, ITorlafenPrinter
	{
		public SubTypeRegistration(PrinterConstructor<TPrinter> constructor, PrinterRegistration<TBase> baseRegistration, Func<TBase, bool> condition) :
			base( constructor, baseRegistration.DriverInfo, baseRegistration.Vid, baseRegistration.Pid )
		{
			Condition = condition;
		}

		private Func<TBase, bool> Condition { get; }

		public bool ShouldCreateSubType(TBase printer)
		{
			return Condition(printer);
		}
	}
}
