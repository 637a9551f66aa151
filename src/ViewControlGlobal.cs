/*
 * Holds one static callback that takes two strings for adding a data bookmark; it is null until
 * assigned, so callers must check it before invoking.
 */
using System;

namespace DORREVEX.DF.Presentation.ViewControl
{
    public static class ViewControlGlobal
    {
        static Action<string, string> _OnAddDataBookMark;
        /// <summary>
        /// 添加数据标注事件
        /// </summary>
        public static Action<string, string> OnAddDataBookMark
        {
            get { return _OnAddDataBookMark; }
            set { _OnAddDataBookMark = value; }
        }

    }
}
