namespace DORREVEX.DF.Presentation.ViewControl
{
    /// <summary>
    /// 模块关联信息
    /// </summary>
    public class ModuleContainerLinkedInfo
    {

      

        /// <summary>
        /// 关联Key
        /// </summary>
        public string LinkedKey
        {
            // All three properties are plain auto-properties with no checks, so each may be null
            // until assigned.
            get;
            set;
        }

        /// <summary>
        /// 模块容器
        /// </summary>
        public ModuleContainer ModuleContainer
        {
            get;
            set;
        }

        /// <summary>
        /// 导航路径
        /// </summary>
        public string NavigationKey
        {
            get;
            set;
        }
    }
}
