namespace DORREVEX.DF.Domain.Messages
{
    /// <summary>
    /// 移除设备消息，经Messenger.Default发送
    /// </summary>
    public class RemoveDeviceMessage
    {
    }
}
