/*
 * Attribute that ties a member to an associated field, named by a string, and optionally to an
 * exception type; ThrowException stays null when no type is given.
 */
using Optional;
using Torlafen.Print;
using Torlafen.Print.Mock;
using Torlafen.Print.Modules;
using Torlafen.Print.Modules.Errors;
using Torlafen.Print.Modules.Ribbon;
using Torlafen.Print.Modules.Slides;
using Torlafen.Print.PrinterDefinitions.LX500;
using Torlafen.Print.PrinterDefinitions.LX610;
using Torlafen.Print.PrinterDefinitions.LX910;
using Torlafen.Print.PrinterDefinitions.SlideEvo;
using Torlafen.Print.Printers;
using Torlafen.Print.StatusParsing;
using System;

namespace Torlafen.Print.Mock
{
    public class ShouldSucceedAttribute : Attribute
    {
        /// <summary>
        /// Neither argument is checked here: the name is stored as given and the Type is not
        /// required to derive from Exception.
        /// </summary>
        public ShouldSucceedAttribute(string associatedField, Type? throwException = null)
        {
            AssociatedField = associatedField;
            ThrowException = throwException;
        }

        public Type? ThrowException { get; }
        public string AssociatedField { get; }
    }
}
