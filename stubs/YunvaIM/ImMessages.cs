// Stand-in for the YunVa voice SDK's message classes missing from src/YunvaIM (not the real SDK).
namespace YunvaIM
{
    //	停止录制语音接口回调: fields 1 time (ms), 2 strfilepath, 3 ext, 4 msg
    public class ImRecordStopResp : YunvaMsgBase
    {
        public uint time;
        public string strfilepath, ext, msg;
        public ImRecordStopResp(object Parser)
        {
            uint p = (uint)Parser;
            time = YunVaImInterface.parser_get_uint32(p, 1, 0);
            strfilepath = YunVaImInterface.IntPtrToString(YunVaImInterface.parser_get_string(p, 2, 0), false);
            ext = YunVaImInterface.IntPtrToString(YunVaImInterface.parser_get_string(p, 3, 0), false);
            msg = YunVaImInterface.IntPtrToString(YunVaImInterface.parser_get_string(p, 4, 0), false);
            YunVaImInterface.eventQueue.Enqueue(new InvokeEventClass(ProtocolEnum.IM_RECORD_STOP_RESP, this));
        }
    }

    //	文件上传接口返回: fields 1 result, 2 msg, 3 fileid, 4 fileurl
    public class ImUploadFileResp : YunvaMsgBase
    {
        public int result;
        public string msg, fileid, fileurl;
        public ImUploadFileResp(object Parser)
        {
            uint p = (uint)Parser;
            result = YunVaImInterface.parser_get_int32(p, 1, 0);
            msg = YunVaImInterface.IntPtrToString(YunVaImInterface.parser_get_string(p, 2, 0), false);
            fileid = YunVaImInterface.IntPtrToString(YunVaImInterface.parser_get_string(p, 3, 0), false);
            fileurl = YunVaImInterface.IntPtrToString(YunVaImInterface.parser_get_string(p, 4, 0), false);
            YunVaImInterface.eventQueue.Enqueue(new InvokeEventClass(ProtocolEnum.IM_UPLOAD_FILE_RESP, this));
        }
    }

    // The messages below carry nothing the code reads; each only queues itself.
    public class ImThirdLoginResp : YunvaMsgBase
    {
        public ImThirdLoginResp(object Parser) { YunVaImInterface.eventQueue.Enqueue(new InvokeEventClass(ProtocolEnum.IM_THIRD_LOGIN_RESP, this)); }
    }

    public class ImSpeechStopResp : YunvaMsgBase
    {
        public ImSpeechStopResp(object Parser) { YunVaImInterface.eventQueue.Enqueue(new InvokeEventClass(ProtocolEnum.IM_SPEECH_STOP_RESP, this)); }
    }

    public class ImReconnectionNotify : YunvaMsgBase
    {
        public ImReconnectionNotify(object Parser) { YunVaImInterface.eventQueue.Enqueue(new InvokeEventClass(ProtocolEnum.IM_RECONNECTION_NOTIFY, this)); }
    }

    public class ImPlayPercentNotify : YunvaMsgBase
    {
        public ImPlayPercentNotify(object Parser) { YunVaImInterface.eventQueue.Enqueue(new InvokeEventClass(ProtocolEnum.IM_PLAY_PERCENT_NOTIFY, this)); }
    }

    public class ImGetThirdBindInfoResp : YunvaMsgBase
    {
        public ImGetThirdBindInfoResp(object Parser) { YunVaImInterface.eventQueue.Enqueue(new InvokeEventClass(ProtocolEnum.IM_GET_THIRD_BIND_INFO_RESP, this)); }
    }

    public class ImChannelLoginResp : YunvaMsgBase
    {
        public ImChannelLoginResp(object Parser) { YunVaImInterface.eventQueue.Enqueue(new InvokeEventClass(ProtocolEnum.IM_CHANNEL_LOGIN_RESP, this)); }
    }
}
