/*
 * Backs the product registration page of the Syranex installer: the same registration as
 * LinkRegistrationVM, for the Syranex vendor.
 */
using Torlafen.Common.LifeCycle;
using Torlafen.Common.Logging;

namespace Torlafen.Installer.Application.ViewModel
{
    public class SyranexRegisterViewModel : LinkRegistrationVM
    {
        public SyranexRegisterViewModel(IPrinterInstallationInfo info, INavigatePages pages, IWindowService windowService, ITrace trace)
            : base(info, Vendor.Syranex, pages, windowService, trace)
        {
        }
    }
}
