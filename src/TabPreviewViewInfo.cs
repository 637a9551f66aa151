/*
 * Pairs a tab label with the UIElement shown as its preview. Both setters store the value and call
 * OnPropertyChanged. TabPreviewView adds PreviewView to its panel and switches its Visibility.
 */
using System.Wpf.Control;
using System.Wpf.Control.XlyControls;
using System.Windows;
using System.Windows.Controls;

namespace DORREVEX.DF.Presentation.ViewControl
{
    public class TabPreviewViewInfo : ViewModelBase
    {
        #region property

        string _Label;
        public string Label
        {
            get { return _Label; }
            set { 
                _Label = value;
                this.OnPropertyChanged("Label");
            }
        }

        UIElement _PreviewView;
        public UIElement PreviewView
        {
            get { return _PreviewView; }
            set { 
                _PreviewView = value;
                this.OnPropertyChanged("PreviewView");
            }
        }
        #endregion
    }
}
