using System;
using System.Reflection;

namespace DORREVEX.Presentation.Core
{
    /// <summary>
    /// 属性的显示设置：标签文本与列序号
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class DisplayAttribute : Attribute
    {
        /// <summary>
        /// 标签文本
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// 列序号
        /// </summary>
        public int ColumnIndex { get; set; }

        /// <summary>
        /// 特性所在的属性
        /// </summary>
        public PropertyInfo Owner { get; internal set; }
    }
}
