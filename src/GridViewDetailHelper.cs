/*
 * Turns an object into label and text rows by reflection. Each public property whose name matches
 * an arg's Filed produces one GridViewDetailInfo with that arg's label and highlight text, plus
 * the property value as text. Rows follow the order that GetProperties returns, not the order of
 * the args.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace DORREVEX.DF.Presentation.ViewControl
{
    /// <summary>
    /// GridViewDetailHelper
    /// </summary>
    public static class GridViewDetailHelper
    {
        #region  public
        /// <summary>
        /// 获得详细信息
        /// </summary>
        /// <param name="obj">数据对象</param>
        /// <param name="filds">字段</param>
        /// <returns></returns>
        public static List<GridViewDetailInfo> GetDetailInfos(object obj, IEnumerable<GridViewDetailArgs> filds)
        {
            var result = new List<GridViewDetailInfo>();
            // A null object, or an arg set for which IsInvalid reports true, returns an empty list
            // rather than failing.
            if (obj == null || filds.IsInvalid() == true)
            {
                return result;
            }
            var objType = obj.GetType();
            var propertys = objType.GetProperties();
            foreach (var property in propertys)
            {
                // A property with no matching arg is skipped. Two args sharing one Filed make
                // SingleOrDefault throw InvalidOperationException, and names are compared
                // case-sensitively.
                var field = filds.Where(f => f.Filed.Equals(property.Name)).SingleOrDefault();
                if (field != null)
                {
                    var value = property.GetValue(obj);
                    var info = new GridViewDetailInfo();
                    info.Label = field.Label;
                    if (value is DateTime)
                    {
                        var date = (DateTime)value;
                        // MinValue and MaxValue count as no date and show blank. Other dates use
                        // 24-hour time, so a quarter past three in the afternoon prints as
                        // 15:15:00.
                        if (date == DateTime.MinValue || date == DateTime.MaxValue)
                        {
                            info.Text = string.Empty;
                        }
                        else
                        {
                            info.Text = date.ToString("yyyy-MM-dd HH:mm:ss");
                        }
                    }
                    else
                    {
                        info.Text = value.ToSafeString();
                    }
                    info.HighlightText = field.HighlightText;
                    result.Add(info);
                }
            }
            return result;
        }
        #endregion
    }
}
