/*
 * Tags a fake module property with a display name held in ModuleName.
 */
namespace Torlafen.Print.Mock;
using System;

public class FakeModuleAttribute : Attribute
{
    public FakeModuleAttribute(string moduleName)
    {
        this.ModuleName = moduleName;
    }

    public string ModuleName { get; }
}
