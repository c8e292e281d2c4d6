using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using Xamarin.Essentials;

namespace ObleRix.ViewModel
{
    /// <summary>
    /// A base class for view models that provides some property change functionality.
    /// </summary>
    public class BaseViewModel : INotifyPropertyChanged
    {
        #region New variables
        bool _IsConnected;
        /// <summary>
        /// True if the device has an internet connection.
        /// </summary>
        public bool IsConnected { get => _IsConnected; set => SetProperty(ref _IsConnected, value); }
        #endregion New variables
        readonly EventHandler<ConnectivityChangedEventArgs> connectivityChanged;
        public BaseViewModel()
        {
            // IsConnected starts false and only changes when a connectivity change is reported.
            // The static event holds this view model weakly, so it can be collected and its
            // finalizer removes the handler.
            var self = new WeakReference<BaseViewModel>(this);
            connectivityChanged = (sender, e) => { if (self.TryGetTarget(out var viewModel)) viewModel.ConnectivityChanged(sender, e); };
            Connectivity.ConnectivityChanged += connectivityChanged;
        }
        ~BaseViewModel()
        {
            Connectivity.ConnectivityChanged -= connectivityChanged;
        }
        private void ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            // Only full internet access counts as connected; local or constrained access gives
            // false.
            IsConnected = e.NetworkAccess == NetworkAccess.Internet;
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        protected bool SetProperty<T>(ref T backingStore, T value,
            [CallerMemberName]string propertyName = "",
            Action onChanged = null)
        {
            // An equal value returns false without running onChanged or raising PropertyChanged.
            if (EqualityComparer<T>.Default.Equals(backingStore, value))
                return false;

            backingStore = value;
            // onChanged runs after the field is stored and before listeners are notified.
            onChanged?.Invoke();
            OnPropertyChanged(propertyName);
            return true;
        }

        /// <summary>
        /// Notifies listeners that a property value has changed.
        /// </summary>
        /// <param name="propertyName">The property name that has changed.</param>
        private void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // Copied to a local so the handler cannot become null between the check and the call.
            var changed = PropertyChanged;
            if (changed == null)
                return;

            changed.Invoke(this, new PropertyChangedEventArgs(propertyName));

        }
    }
}
