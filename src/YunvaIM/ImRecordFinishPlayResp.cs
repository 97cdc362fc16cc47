/*
 * Parses the end-of-playback response into an unsigned result, a description and extra text from
 * fields 1 to 3. It queues IM_RECORD_FINISHPLAY_RESP with itself before logging.
 */
namespace YunvaIM
{
	//	停止播放录制语音接口回调
	public class ImRecordFinishPlayResp: YunvaMsgBase
	{
		/// <summary>
		/// Unsigned here, unlike the signed result of the download response; playRecord's callback
		/// treats 0 as success.
		/// </summary>
		public uint result;
		public string describe;
		public string ext;
		public ImRecordFinishPlayResp(object Parser)
		{
			uint m_parser = (uint)Parser; 
			result = YunVaImInterface.parser_get_uint32(m_parser,1,0);
			describe = YunVaImInterface.IntPtrToString(YunVaImInterface.parser_get_string(m_parser,2,0),false);
			ext = YunVaImInterface.IntPtrToString(YunVaImInterface.parser_get_string(m_parser,3,0),false);
            YunVaImInterface.eventQueue.Enqueue(new InvokeEventClass(ProtocolEnum.IM_RECORD_FINISHPLAY_RESP, this));
			
			YunvaLogPrint.YvDebugLog("ImRecordFinishPlayResp", string.Format("result:{0},describe:{1},ext:{2}"
			,result,describe,ext));
		}
	}
}
