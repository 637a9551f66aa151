// 替身：厂商控件库 DORREVEX.XDD.Control 的菜单操作项，显示为右键菜单项。
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Markup;

namespace DORREVEX.XDD.Control
{
    /// <summary>
    /// 菜单操作点击参数
    /// </summary>
    public class MenuActionInfoEventArgs : EventArgs
    {
        public MenuActionInfoEventArgs(MenuActionInfo menuActionInfo)
        {
            MenuActionInfo = menuActionInfo;
        }

        /// <summary>
        /// 被点击的菜单操作
        /// </summary>
        public MenuActionInfo MenuActionInfo { get; private set; }
    }

    /// <summary>
    /// 菜单操作：标题、点击事件与子菜单
    /// </summary>
    [ContentProperty("MenuActionInfos")]
    public class MenuActionInfo
    {
        public MenuActionInfo()
        {
            MenuActionInfos = new List<MenuActionInfo>();
        }

        /// <summary>
        /// 标题
        /// </summary>
        public object Header { get; set; }

        /// <summary>
        /// 子菜单
        /// </summary>
        public List<MenuActionInfo> MenuActionInfos { get; private set; }

        /// <summary>
        /// 点击事件
        /// </summary>
        public event EventHandler<MenuActionInfoEventArgs> OnClick;

        /// <summary>
        /// 由菜单操作生成右键菜单；没有菜单操作时返回null
        /// </summary>
        public static ContextMenu CreateContextMenu(IEnumerable<MenuActionInfo> infos)
        {
            if (infos == null || !infos.Any())
            {
                return null;
            }
            var menu = new ContextMenu();
            foreach (var info in infos)
            {
                menu.Items.Add(info.CreateMenuItem());
            }
            return menu;
        }

        private MenuItem CreateMenuItem()
        {
            var item = new MenuItem { Header = Header };
            foreach (var child in MenuActionInfos)
            {
                item.Items.Add(child.CreateMenuItem());
            }
            item.Click += (s, e) =>
            {
                // 子菜单的点击会冒泡到父菜单项，只处理自己的
                if (e.OriginalSource == item)
                {
                    OnClick?.Invoke(this, new MenuActionInfoEventArgs(this));
                }
            };
            return item;
        }
    }
}
