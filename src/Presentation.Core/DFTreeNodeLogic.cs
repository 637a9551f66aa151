using System;
using System.Collections;
using System.Collections.Generic;

namespace DORREVEX.Presentation.Core
{
    /// <summary>
    /// 树节点数据逻辑
    /// </summary>
    public class DFTreeNodeLogic
    {
        /// <summary>
        /// 单例
        /// </summary>
        public static readonly DFTreeNodeLogic Single = new DFTreeNodeLogic();

        /// <summary>
        /// 把行放入元素类型为第一行类型的List，使表格能读出其列；空列表原样返回
        /// </summary>
        /// <param name="nodes">行数据</param>
        /// <returns>同样的行</returns>
        public IList GetNodeTypeListWithFirstNode(List<object> nodes)
        {
            if (nodes == null || nodes.Count == 0 || nodes[0] == null)
            {
                return nodes;
            }
            var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(nodes[0].GetType()));
            foreach (var node in nodes)
            {
                list.Add(node);
            }
            return list;
        }
    }
}
