// 替身：厂商控件库 DORREVEX.XDD.Control 的表格控件、列接口与行比较器。
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace DORREVEX.XDD.Control
{
    /// <summary>
    /// 表格列
    /// </summary>
    public interface IGridViewColumn
    {
        /// <summary>
        /// 绑定的字段名
        /// </summary>
        string FieldName { get; }
    }

    /// <summary>
    /// 表格控件
    /// </summary>
    public class GridView : DataGrid
    {
        public static readonly DependencyProperty HighlightTextProperty = DependencyProperty.Register("HighlightText", typeof(string), typeof(GridView), new PropertyMetadata(null));

        /// <summary>
        /// 高亮显示的文本
        /// </summary>
        public string HighlightText
        {
            get { return (string)GetValue(HighlightTextProperty); }
            set { SetValue(HighlightTextProperty, value); }
        }
    }

    /// <summary>
    /// 行比较器：各列字段值都相等的两行相等；没有列时按object.Equals
    /// </summary>
    public class GridViewRowDataEqualityComparer : IEqualityComparer<object>
    {
        /// <summary>
        /// 参与比较的列
        /// </summary>
        public IEnumerable<IGridViewColumn> Columns { get; set; }

        public new bool Equals(object x, object y)
        {
            if (Columns == null || !Columns.Any() || x == null || y == null)
            {
                return object.Equals(x, y);
            }
            return Columns.All(c => object.Equals(GetValue(x, c.FieldName), GetValue(y, c.FieldName)));
        }

        public int GetHashCode(object obj)
        {
            if (obj == null)
            {
                return 0;
            }
            if (Columns == null || !Columns.Any())
            {
                return obj.GetHashCode();
            }
            var hash = 17;
            foreach (var column in Columns)
            {
                var value = GetValue(obj, column.FieldName);
                hash = hash * 31 + (value == null ? 0 : value.GetHashCode());
            }
            return hash;
        }

        private static object GetValue(object row, string fieldName)
        {
            var property = fieldName == null ? null : row.GetType().GetProperty(fieldName);
            return property == null ? null : property.GetValue(row, null);
        }
    }
}
