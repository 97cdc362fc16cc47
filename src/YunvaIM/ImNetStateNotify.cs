/*
 * Reads parser field 1 as an integer and casts it to YvNet, logs it, then queues an
 * IM_NET_STATE_NOTIFY event carrying this notice.
 */
namespace YunvaIM
{
    //IM网络状态通知
    public class ImNetStateNotify : YunvaMsgBase
    {
        public YvNet netState;
        public ImNetStateNotify(object Parser)
        {
            uint m_parser = (uint)Parser; 
            netState = (YvNet)YunVaImInterface.parser_get_integer(m_parser,1,0);
            
            YunvaLogPrint.YvDebugLog("ImNetStateNotify", string.Format("netState:{0}", netState));
            YunVaImInterface.eventQueue.Enqueue(new InvokeEventClass(ProtocolEnum.IM_NET_STATE_NOTIFY, this));
        }
    }
}
