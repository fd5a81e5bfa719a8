/*
 * The progress and result of installing one component on the install page: the name shown, the
 * last step reported and, once done, whether it succeeded.
 */
using Torlafen.Common.UI.WPF;

namespace Torlafen.Installer.Application.ViewModel
{
    public class ComponentInstallViewModel : ViewModelBase
    {
        private string _status;
        private bool? _succeeded;
        private double _percent;

        public ComponentInstallViewModel(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public double Percent
        {
            get => _percent;
            set
            {
                _percent = value;
                OnPropertyChanged();
            }
        }

        public string Status
        {
            get => _status;
            set
            {
                _status = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Null until the install of this component has finished.
        /// </summary>
        public bool? Succeeded
        {
            get => _succeeded;
            set
            {
                _succeeded = value;
                OnPropertyChanged();
            }
        }
    }
}
