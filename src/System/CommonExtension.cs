using System.Collections.Generic;
using System.Linq;

namespace System
{
    /// <summary>
    /// 通用扩展方法
    /// </summary>
    public static class CommonExtension
    {
        /// <summary>
        /// 转为字符串，null为空字符串
        /// </summary>
        public static string ToSafeString(this object obj)
        {
            return obj == null ? string.Empty : obj.ToString();
        }

        /// <summary>
        /// 集合为null或为空
        /// </summary>
        public static bool IsInvalid<T>(this IEnumerable<T> source)
        {
            return source == null || !source.Any();
        }

        /// <summary>
        /// 集合不为null且不为空
        /// </summary>
        public static bool IsValid<T>(this IEnumerable<T> source)
        {
            return !source.IsInvalid();
        }

        /// <summary>
        /// 字符串为null、空或只含空白
        /// </summary>
        public static bool IsNullOrEmptyOrWhiteSpace(this string str)
        {
            return string.IsNullOrWhiteSpace(str);
        }

        /// <summary>
        /// 类型是否实现了该接口
        /// </summary>
        public static bool IsImplementsInterface(this Type type, Type interfaceType)
        {
            return type.GetInterfaces().Contains(interfaceType);
        }
    }
}
