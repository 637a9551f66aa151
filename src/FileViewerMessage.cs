using GalaSoft.MvvmLight.Messaging;
using DORREVEX.DF.Domain;
using DORREVEX.XDD.Control;

namespace DORREVEX.DF.Presentation.ViewControl
{
    /// <summary>
    /// 文件查看消息。
    /// </summary>
    public class FileViewerMessage : FileViewerArgs
    {
        /// <summary>
        /// 获取或设置模块令牌。模块令牌是让文件查看器区分定位的标识，文件查看器按此令牌保存每个模块最后一次的消息。
        /// </summary>
        public string ModuleToken { get; set; }

        /// <summary>
        /// 获取或设置文件信息的显示路径。
        /// </summary>
        public string DisplayPath { get; set; }
       
        /// <summary>
        /// 获取或设置文件附加信息。
        /// </summary>
        public FileX FileX { get; set; }

        /// <summary>
        /// 表示工作区，可以不设置
        /// </summary>
        public string WorkSpace { get; set; }

        /// <summary>
        /// 获取或设置行为模式。
        /// </summary>
        public FileViewerMessageBehavior Behavior { get; set; }
    }
}
