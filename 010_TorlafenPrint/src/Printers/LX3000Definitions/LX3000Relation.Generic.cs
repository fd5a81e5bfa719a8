/*
 * Names an LX3000 status setting as a relation that reads a typed value from LX3000Status and
 * builds the byte command that writes it.
 */
using Torlafen.Print.PrinterDefinitions.LX3000;
using System;

namespace Torlafen.Print.Printers.LX3000Definitions
{
	public class LX3000Relation<TDomain> : MutableStatusRelation<TDomain, LX3000Status, LX3000ByteCommand>
	{
		internal LX3000Relation(string name, Func<LX3000Status, TDomain> statusValue, Func<TDomain, LX3000ByteCommand> getMutatorCommand) : base(statusValue, getMutatorCommand)
		{
		}
	}
}
