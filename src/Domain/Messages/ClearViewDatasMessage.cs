namespace DORREVEX.DF.Domain.Messages
{
    /// <summary>
    /// 清除视图数据消息，经Messenger.Default发送
    /// </summary>
    public class ClearViewDatasMessage
    {
    }
}
