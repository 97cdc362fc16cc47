/*
 * Reads the recording volume from parser field 1, logs it and queues IM_RECORD_VOLUME_NOTIFY.
 * YayaPhoneInput's listener then logs the level.
 */
namespace YunvaIM
{
    //	录音音量通知回调
    public class ImRecordVolumeNotify : YunvaMsgBase
    {
        public int v_volume; //	音量值 范围0~16
        public ImRecordVolumeNotify(object Parser)
        {
            uint m_parser = (uint)Parser;
            v_volume = YunVaImInterface.parser_get_int32(m_parser, 1, 0);
            YunvaLogPrint.YvDebugLog("ImRecordVolumeNotify", string.Format("v_volume:{0}", v_volume));
            YunVaImInterface.eventQueue.Enqueue(new InvokeEventClass(ProtocolEnum.IM_RECORD_VOLUME_NOTIFY, this));
        }
    }
}
