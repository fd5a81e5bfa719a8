using System;
using System.Collections.Generic;

namespace Torlafen.Installer.Application.ViewModel
{
    /// <summary>
    /// The component selection page, with one view model per component shown.
    /// </summary>
    public interface ISelectComponentsForPrinter : IDisposable
    {
        IEnumerable<EditComponentViewModel> AllComponentVMs { get; }
    }
}
