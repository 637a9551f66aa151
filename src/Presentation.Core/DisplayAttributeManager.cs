using System;
using System.Collections.Generic;

namespace DORREVEX.Presentation.Core
{
    /// <summary>
    /// 显示特性管理：按类型缓存其属性上的显示特性
    /// </summary>
    public static class DisplayAttributeManager
    {
        private static readonly Dictionary<Type, List<DisplayAttribute>> _Cache = new Dictionary<Type, List<DisplayAttribute>>();

        /// <summary>
        /// 从类型的属性读取显示特性（Owner为所在属性），并缓存
        /// </summary>
        /// <param name="type">行数据类型</param>
        /// <returns>显示特性</returns>
        public static List<DisplayAttribute> FindDisplaySettingAttributes(Type type)
        {
            var attributes = new List<DisplayAttribute>();
            foreach (var property in type.GetProperties())
            {
                foreach (DisplayAttribute attribute in property.GetCustomAttributes(typeof(DisplayAttribute), true))
                {
                    attribute.Owner = property;
                    attributes.Add(attribute);
                }
            }
            lock (_Cache)
            {
                _Cache[type] = attributes;
            }
            return attributes;
        }

        /// <summary>
        /// 获取类型的显示特性，未缓存时读取
        /// </summary>
        /// <param name="type">行数据类型</param>
        /// <returns>显示特性</returns>
        public static List<DisplayAttribute> FindDisplayAttributes(Type type)
        {
            List<DisplayAttribute> attributes;
            lock (_Cache)
            {
                if (_Cache.TryGetValue(type, out attributes))
                {
                    return attributes;
                }
            }
            return FindDisplaySettingAttributes(type);
        }
    }
}
