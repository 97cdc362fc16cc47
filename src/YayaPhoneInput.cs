/*
 * Wraps a voice-chat SDK singleton so a Unity scene can record, upload, download and play short
 * voice clips. Start registers a volume listener and initializes the SDK. startRecord begins
 * recording and a seconds counter. stopRecord's asynchronous SDK reply stores the local file path
 * and uploads it, and the resulting server URL goes to uploadFileBack. downLoadFileRequest saves a
 * remote clip under a timestamped name, plays it and then calls the caller's action.
 */
using UnityEngine;
using System;
using System.Collections;
using System.IO;
using YunvaIM;
using garnotix.units;

public class YayaPhoneInput : MonoBehaviour
{
	private const uint YunvaAppId = 0;

	private static YayaPhoneInput m_instance = null;
	/// <summary>
	/// Reuses a game object named "MicObj" if one exists, otherwise creates it. It adds the
	/// component once and caches it, so later calls return the same instance.
	/// </summary>
	public static YayaPhoneInput getInstance()
	{
		if(m_instance == null)
		{
			GameObject obj = GameObject.Find("MicObj");
			if(obj == null)
			{
				obj = new GameObject("MicObj");
			}
			m_instance = obj.AddComponent<YayaPhoneInput>();
		}
		return m_instance;
	}
	string sUserId = "123"; 
	string labelText = "ssss";
	
	string filePath = string.Empty;
	string recordPath = string.Empty; //录制文件本地url
	string recordUrlPath = string.Empty;  //录制文件服务器URL
	public bool isRecordAudio = false;
	public int recordTime = 0;
	public System.Action<string> uploadFileBack;
	
	void Start()
	{
		EventListenerManager.AddListener(ProtocolEnum.IM_RECORD_VOLUME_NOTIFY, ImRecordVolume);
		//初始化语音服务
		int initResult = MonoSingleton<YunVaImSDK>.instance.YunVa_Init(0, YunvaAppId, Application.persistentDataPath, false);
		// Only a result of 0 counts as success; any other value is just logged, and later SDK
		// calls are still made.
		if(initResult == 0)
		{
			LogManager.debug("YY初始化成功...");
		}
		else
		{
			LogManager.debug("YY初始化失败...");
		}
	}
	#region "语音相关"
	/// <summary>
	/// 开始录制
	/// </summary>
	
	public void startRecord()
	{
		// ToFileTime gives the current time in 100-nanosecond ticks, so each recording gets its
		// own .amr name.
		filePath = string.Format("{0}/{1}.amr",Application.persistentDataPath,System.DateTime.Now.ToFileTime());
		LogManager.debug("开始录音" + "FilePath:" +filePath);
		MonoSingleton<YunVaImSDK>.instance.RecordStartRequest(filePath, string.Empty);
		isRecordAudio = true;
		StartCoroutine(TimeDown());
	}
	/// <summary>
	/// 结束录制
	/// </summary>
	
	public void stopRecord()
	{
		LogManager.debug("停止录音");
		// The stop reply arrives later through StopRecordResponse, which starts the upload;
		// isRecordAudio is cleared at once, without waiting for that reply.
		MonoSingleton<YunVaImSDK>.instance.RecordStopRequest(StopRecordResponse);
		isRecordAudio = false;
		// Ends the seconds count, so a new recording's count is the only one.
		StopAllCoroutines();
	}
	/// <summary>
	/// 播放语音
	/// </summary>
	/// <param name='strPath'>
	/// Path.
	/// </param>
	public void playRecord(string strPath)
	{
		string ext = System.DateTime.Now.ToFileTime().ToString();
		// ext is a timestamp sent as the request's extra text; the callback only logs, with result
		// 0 meaning playback succeeded.
		MonoSingleton<YunVaImSDK>.instance.RecordStartPlayRequest(strPath, string.Empty, ext,
		(ImRecordFinishPlayResp data)=>{
			if(data.result == 0)
			{
				LogManager.debug("播放成功"+strPath);
			}
			else
			{
				LogManager.debug("播放失败");
			}
		});
	}
	/// <summary>
	/// Waits three seconds before deleting the file; it only runs when started with StartCoroutine.
	/// </summary>
	private IEnumerator deleteFile(string path)
	{
		yield return new WaitForSeconds(3);
		File.Delete(path);
	}
	/// <summary>
	/// 停止播放
	/// </summary>
	
	public void stopPlayRecord()
	{
		MonoSingleton<YunVaImSDK>.instance.RecordStopPlayRequest();
	}
	/// <summary>
	/// 上传录制文件
	/// </summary>
	
	public void uploadFileRequest()
	{
		LogManager.debug("准备上传：" + recordPath);
		string ext = System.DateTime.Now.ToFileTime().ToString();
		// Uploads whatever recordPath currently holds; on result 0 the server URL is kept in
		// recordUrlPath and passed to uploadFileBack if one is set.
		MonoSingleton<YunVaImSDK>.instance.UploadFileRequest(recordPath, ext,
		(ImUploadFileResp data)=>{
			
			if(data.result == 0)
			{
				//发送语音消息
				recordUrlPath = data.fileurl;
				if(uploadFileBack != null)
					uploadFileBack(recordUrlPath);
				LogManager.debug("上传成功:" + recordUrlPath);
			}
			else
			{
				LogManager.debug("上传失败:"+data.msg);
			}
		});
	}
	/// <summary>
	/// 下载录制文件
	/// </summary>
	public void downLoadFileRequest(string strPath,System.Action<ArrayList> ac, ArrayList obs = null)
	{
		// Each download gets its own timestamped local path, so earlier downloaded clips are not
		// overwritten.
		string downloadPath = string.Format("{0}/{1}.amr",Application.persistentDataPath,System.DateTime.Now.ToFileTime());
		LogManager.debug("下载语音:" + downloadPath);
		string ext = System.DateTime.Now.ToFileTime().ToString();
		MonoSingleton<YunVaImSDK>.instance.DownLoadFileRequest(strPath, downloadPath, ext,
		(ImDownLoadFileResp data)=>{
			
			if(data.result == 0)
			{
				LogManager.debug("下载成功:" + downloadPath);
				// On success playback starts before ac runs, and ac receives obs unchanged, which
				// may be null; on failure ac is never called.
				playRecord(downloadPath);
				ac(obs);
			}
			else
			{
				LogManager.debug("下载失败:"+data.msg);
			}
		});
	}
	
	private IEnumerator TimeDown()
	{
		recordTime = 0;
		// Counts 0 to 10, one step per second; stopRecord ends it early, leaving the number of
		// whole seconds recorded.
		while(recordTime<10)
		{
			yield return new WaitForSeconds(1f);
			recordTime+=1;
		}
		yield return 0;
	}
	
	private void StopRecordResponse(ImRecordStopResp data)
	{
		
		LogManager.debug("停止录音返回data.msg:"+data.msg);
		// A null or empty path from the SDK means nothing is stored and no upload happens.
		if(!string.IsNullOrEmpty(data.strfilepath))
		{
			recordPath = data.strfilepath;
			LogManager.debug("停止录音返回:" + recordPath);
			uploadFileRequest();
		}
	}
	#endregion
	
	public void ImRecordVolume(object data)
	{
		// Only logs the reported level, which runs from 0 to 16.
		ImRecordVolumeNotify nf = data as ImRecordVolumeNotify;
		LogManager.debug("ImRecordVolumeNotify:v_volume=" + nf.v_volume);
	}
}
