/*
 * Builds the download-file response from a parser handle, reading result, message and extra text
 * from fields 1 to 3. Constructing it queues an IM_DOWNLOAD_FILE_RESP event that carries this
 * object, then logs the values.
 */
namespace YunvaIM
{
    //	下载文件接口回调
    public class ImDownLoadFileResp : YunvaMsgBase
    {
        public int result;
        public string msg;
        public string ext;
        public ImDownLoadFileResp(object Parser)
        {
            uint m_parser = (uint)Parser;
            result = YunVaImInterface.parser_get_int32(m_parser, 1, 0);
            msg = YunVaImInterface.IntPtrToString(YunVaImInterface.parser_get_string(m_parser, 2,0),false);
            ext = YunVaImInterface.IntPtrToString(YunVaImInterface.parser_get_string(m_parser, 3, 0),false);
            YunVaImInterface.eventQueue.Enqueue(new InvokeEventClass(ProtocolEnum.IM_DOWNLOAD_FILE_RESP, this));
            YunvaLogPrint.YvDebugLog("ImDownLoadFileResp", string.Format("当前result:{0},当前msg:{1},当前ext:{2}", result, msg, ext));
        }
    }
}
