/*
 * What the fakes window shows: the fake printer registrations and the printer errors a fake can be
 * set to, with the error selected in its list. SelectErrors sets the fake's errors to the selected
 * one. No WPF types, so it can be used without a window.
 */
using System.Collections.Generic;
using Torlafen.Common.UI.WPF;
using Torlafen.Common.Utilities;
using Torlafen.Print.Mock;

namespace Torlafen.Print.FakesDevPanel
{
    public class FakesPanelViewModel : ViewModelBase
    {
        private PrinterError? _selectedError;

        public FakesPanelViewModel(FakesRegistry registry, FakeErrors fakeErrors)
        {
            Registrations = new IRegistration<ITorlafenPrinter>[]
            {
                registry.CassetteEvo, registry.Catalyst, registry.Eddie, registry.IP60, registry.LX3000,
                registry.LX500, registry.LX600, registry.LX610, registry.LX910
            };
            FakeErrors = fakeErrors;
        }

        /// <summary>
        /// The fake printer registrations of the <see cref="FakesRegistry"/>.
        /// </summary>
        public IReadOnlyList<IRegistration<ITorlafenPrinter>> Registrations { get; }

        /// <summary>
        /// The errors a fake can be set to.
        /// </summary>
        public IReadOnlyList<PrinterError> Errors { get; } = EnumUtil.ToList<PrinterError>();

        public PrinterError? SelectedError
        {
            get => _selectedError;
            set
            {
                _selectedError = value;
                OnPropertyChanged(nameof(SelectedError));
            }
        }

        private FakeErrors FakeErrors { get; }

        /// <summary>
        /// Sets the fake's errors to the selected error; none selected clears them.
        /// </summary>
        public void SelectErrors()
        {
            FakeErrors.FakesErrorList.Items.Clear();
            if (SelectedError is PrinterError error)
                FakeErrors.FakesErrorList.Items.Add(error);
        }
    }
}
