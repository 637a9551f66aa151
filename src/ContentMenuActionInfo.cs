/*
 * Holds a view element and a data object for a menu action, and raises a property change
 * notification naming the property whenever either one is assigned, so bound UI can refresh.
 */
using System.Windows;
using System.Wpf.Control;

namespace DORREVEX.DF.Presentation.ViewControl
{
    /// <summary>
    /// 菜单操作信息
    /// </summary>
    public class ContentMenuActionInfo : ViewModelBase
    {
        /// <summary>
        /// 界面
        /// </summary>
        private UIElement _View;
        /// <summary>
        /// 界面
        /// </summary>
        public UIElement View
        {
            get
            {
                return _View;
            }
            set
            {
                // No equality check is made, so assigning the same element again still raises the
                // notification.
                _View = value;

                this.OnPropertyChanged("View");
            }
        }

        /// <summary>
        /// 数据
        /// </summary>
        private object _Data;
        /// <summary>
        /// 数据
        /// </summary>
        public object Data
        {
            get
            {
                return _Data;
            }
            set
            {
                // The value is stored before the notification, so handlers that read Data see the
                // new value.
                _Data = value;

                this.OnPropertyChanged("Data");
            }
        }

        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        public ContentMenuActionInfo()
        {
        }
        #endregion
    }
}
