/*
 * Pairs any value with a Should flag that starts true and raises PropertyChanged on every set,
 * even when the value is unchanged.
 */
using Torlafen.Common.UI.WPF;

namespace Torlafen.Installer.Application.ViewModel
{
    public class ShouldDecorator<T> : ViewModelBase
    {
        private bool _shouldDo = true;

        public ShouldDecorator(T value)
        {
            Value = value;
        }

        public T Value { get; }

        public bool Should
        {
            get => _shouldDo;
            set
            {
                _shouldDo = value;
                OnPropertyChanged();
            }
        }
    }
}
