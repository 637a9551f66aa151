/*
 * Holds the data for one view entry: three string keys, a label, the view's Type and a creation
 * callback. Each property setter except ActionCreateView stores the new value and then calls
 * OnPropertyChanged with that property's name. ActionCreateView only stores its delegate. Nothing
 * in this class reads the values back or invokes the callback, so their meaning depends on the
 * code that fills in and uses the object.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Wpf.Control;
using System.Wpf.Control.XlyControls;
using System.Windows;
using System.Windows.Controls;
using DORREVEX.DF.PersistableService;
using DORREVEX.DF.Domain;

namespace DORREVEX.DF.Presentation.ViewControl
{
    public class MultiViewInfo : ViewModelBase
    {
        #region property

        string _ModuleKey;
        public string ModuleKey
        {
            get { return _ModuleKey; }
            set
            {
                _ModuleKey = value;
                // The notification runs on every assignment, even when the new value equals the
                // old one.
                this.OnPropertyChanged("ModuleKey");
            }
        }

        string _LinkedKey;
        public string LinkedKey
        {
            get { return _LinkedKey; }
            set
            {
                _LinkedKey = value;
                this.OnPropertyChanged("LinkedKey");
            }
        }

        string _NavigationKey;
        public string NavigationKey
        {
            get { return _NavigationKey; }
            set
            {
                _NavigationKey = value;
                this.OnPropertyChanged("NavigationKey");
            }
        }

        Type _ViewType;
        public Type ViewType
        {
            get { return _ViewType; }
            set
            {
                _ViewType = value;
                this.OnPropertyChanged("ViewType");
            }
        }

        string _Label;
        public string Label
        {
            get { return _Label; }
            set
            {
                _Label = value;
                this.OnPropertyChanged("Label");
            }
        }

        Action<XlyNavigationConfig> _ActionCreateView;
        /// <summary>
        /// Setting this raises no change notification, unlike the other properties, so a binding on
        /// it does not see a replaced delegate.
        /// </summary>
        public Action<XlyNavigationConfig> ActionCreateView
        {
            get { return _ActionCreateView; }
            set { _ActionCreateView = value; }
        }

        #endregion
    }
}
