/*
 * Base of the view models: raises PropertyChanged for a named property (the caller's name when
 * none is given) and lets a view model release what it holds on Dispose.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Torlafen.Common.UI.WPF
{
    public abstract class ViewModelBase : INotifyPropertyChanged, IDisposable
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public virtual void Dispose()
        {
        }
    }
}
