/*
 * Base type for SDK messages, with a factory that turns a command id and parser handle into the
 * matching message object. Each shown subclass reads its fields and queues its own event from
 * inside its constructor. So calling GetMsg both builds a message and posts it for listeners.
 */
using YunvaIM;

public class YunvaMsgBase
{
    /// <summary>
    /// Parameterless so that subclasses can run their own parsing constructors without passing
    /// anything up.
    /// </summary>
    public YunvaMsgBase()
    {

    }
    /// <summary>
    /// Maps twelve command ids to their message classes and passes the parser handle straight to
    /// the chosen constructor. Any other id returns null and builds nothing, so callers must check
    /// the result before use.
    /// </summary>
    public static YunvaMsgBase GetMsg(uint CmdId, object Parser)
    {
        switch (CmdId)
        {
            case ProtocolEnum.IM_THIRD_LOGIN_RESP://	im第三方登录接口
                return new ImThirdLoginResp(Parser);
            case ProtocolEnum.IM_RECORD_STOP_RESP://	停止录制语音接口回调
                return new YunvaIM.ImRecordStopResp(Parser);
            case ProtocolEnum.IM_SPEECH_STOP_RESP:	//录音转文字接口回调
                return new YunvaIM.ImSpeechStopResp(Parser);
            case ProtocolEnum.IM_RECORD_FINISHPLAY_RESP://	停止播放录制语音接口回调
                return new YunvaIM.ImRecordFinishPlayResp(Parser);
            case ProtocolEnum.IM_NET_STATE_NOTIFY:	//  网络状态回调
                return new YunvaIM.ImNetStateNotify(Parser);
            case ProtocolEnum.IM_RECORD_VOLUME_NOTIFY:	//  IM录音音量通知
                return new YunvaIM.ImRecordVolumeNotify(Parser);
            case ProtocolEnum.IM_RECONNECTION_NOTIFY:	//  重连等待通知
                return new YunvaIM.ImReconnectionNotify(Parser);
            case ProtocolEnum.IM_UPLOAD_FILE_RESP:	// 文件上传接口返回
                return new YunvaIM.ImUploadFileResp(Parser);
            case ProtocolEnum.IM_DOWNLOAD_FILE_RESP:	//文件下载接口返回
                return new YunvaIM.ImDownLoadFileResp(Parser);
            case ProtocolEnum.IM_PLAY_PERCENT_NOTIFY:	//通知播放进度
                return new YunvaIM.ImPlayPercentNotify(Parser);
            case ProtocolEnum.IM_GET_THIRD_BIND_INFO_RESP://获取第三方账号绑定信息接口返回
                return new YunvaIM.ImGetThirdBindInfoResp(Parser);
            case ProtocolEnum.IM_CHANNEL_LOGIN_RESP: //进入频道接口返回
                return new YunvaIM.ImChannelLoginResp(Parser);
            default:
                return null;
        }
    }
}
