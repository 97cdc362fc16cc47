/*
 * Bridges this game to WeChat on Android: every native request goes through the current Unity
 * activity, and login also exchanges codes and tokens with WeChat's web OAuth endpoints in
 * coroutines. InitCallback puts one instance of the component on a persistent GameObject, and
 * Awake then binds the activity and sends the app id. WxLogin stores the caller's callback and
 * takes one of two paths. If a refresh token was saved within the last 20 days it posts a refresh
 * request. Otherwise it asks the native side for an auth code, which arrives through
 * getWxCodeCallBack and is exchanged for tokens. Both paths report through the stored callback: 0
 * with a JSON string holding access_token and openid, or -1 with an empty string.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using com.spring.paohuzi.domain;
using garnotix.units;

/// <summary>
/// 微信SDK
/// </summary>
public class WeiXingSDk : MonoBehaviour
{
    //微信开发的appid
    private const string WX_APP_ID = "YOUR_WX_APP_ID";
    //微信开发的appSecret
    private const string WX_APP_SECRET = "YOUR_WX_APP_SECRET";
    //微信refresh_token 存储key
    private const string KEY_TOKEN = WX_APP_ID + "key_token";
    //微信refresh_token 下发时间存储key
    private const string KEY_TOKEN_TIME = WX_APP_ID + "key_token_time";

    // 线程安全的单例模式： 
    private static WeiXingSDk _instance;

    //微信登入code
    private string wxCode;
    //临时打token
    private string refresh_token = null;
    //登入回调
    private Action<int, string> loginCallBack;
    //原生接口
    private AndroidJavaObject jo;

    /// <summary>
    /// Runs when the component is added, so it assumes an Android player: the native activity
    /// is fetched here and the app id is pushed to it before any other SDK call.
    /// </summary>
    void Awake()
    {
        // UnityPlayer.currentActivity is the object that every SDKCall invokes methods on. The
        // class wrapper is disposed, but the activity reference stays in jo.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        }
        // This must run after jo is assigned. With jo still null, the call would throw inside
        // SDKCall, and the exception would only be logged.
        setWxParameter();
    }
    
    /// <summary>
    /// Only InitCallback uses this lock, around finding or creating the instance.
    /// </summary>
    private static System.Object _lock = new System.Object();


    /// <summary>
    /// 使用回调方式的初始化
    /// </summary>
    public static WeiXingSDk InitCallback()
    {

        lock (_lock)
        {  // 确保[线程同步] 
            if (_instance == null)
            {
                // 创建“(WeiXingSDk)”游戏对象，并将脚本附加到上面
                // 如果游戏对象已经存在则获取它
                GameObject go = GameObject.Find("(WeiXingSDk)");
                // An existing object of that name is reused. If it lacks this component,
                // GetComponent gives null, _instance stays null, and the next call searches again.
                if (go == null)
                {
                    // The name must match the GameObject.Find string above, or every call would
                    // create a new object.
                    go = new GameObject("(WeiXingSDk)");
                    // 确保SDK脚本不被销毁和重建，因为SDK是一个单例
                    DontDestroyOnLoad(go);
                    // AddComponent runs Awake at once on an active object, so the activity is
                    // bound and the app id is sent before InitCallback returns.
                    _instance = go.AddComponent<WeiXingSDk>();
                }
                else
                {
                    _instance = go.GetComponent<WeiXingSDk>();
                }
            }
            return _instance;
        }
    }

    /// <summary>
    /// 调用原生方法
    /// </summary>
    /// <param name="method">方法名</param>
    /// <param name="param">传入的参数</param>
    private void SDKCall(string method, params System.Object[] param)
    {
        try 
        {
            // Any exception, such as a missing Java method or a null jo, is logged and swallowed,
            // so callers get no failure signal.
            jo.Call(method, param);
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }

    /// <summary>
    /// 获取微信登入的code
    /// </summary>
    private void getWxCode()
    {
       // A single empty-string argument is passed to the native method.
       SDKCall("getWxCode", string.Empty);
    }

    /// <summary>
    /// 获取wxCode的回调
    /// </summary>
    /// <param name="code"></param>
    private void getWxCodeCallBack(string code)
    {
        LogManager.fail("wxCode:",code);
        wxCode = code;
        // "-1" is the only value treated as failure. Any other string is taken as an auth code and
        // exchanged for tokens.
        if (wxCode == "-1")
        {
            if (loginCallBack != null)
            {
                loginCallBack(-1, string.Empty);
            }
        }
        else
        {
            // The exchange finishes later, on this component's coroutine, so WxLogin returns
            // before any callback fires.
            StartCoroutine(_getToken());
        }
    }

    /// <summary>
    /// 获取登入openid
    /// </summary>
    private IEnumerator _getToken()
    {
        WWWForm form = new WWWForm();
        form.AddField("appid", WX_APP_ID);
        form.AddField("secret", WX_APP_SECRET);
        form.AddField("code", wxCode);
        form.AddField("grant_type", "authorization_code");
        WWW www = new WWW("https://api.weixin.qq.com/sns/oauth2/access_token?",form);//新建一个WWW,用于post数据
        // Execution resumes here after the POST completes or fails.
        yield return www;
        // A transport error reports -1 but leaves the stored refresh token in place.
        if (www.error != null)
        {
            LogManager.fail("getToken错误:", www.error);
            if (loginCallBack != null)
            {
                loginCallBack(-1, string.Empty);
            }
        }
        else 
        {
            LogManager.debug("getToken返回");
          
            Hashtable ajaxData = (Hashtable)MiniJSON.jsonDecode(www.text);
            // Convert.ToInt32 turns a missing errcode (null) into 0, so a reply without that field
            // counts as success.
            int errcode = Convert.ToInt32(ajaxData["errcode"]);
            LogManager.debug("errcode", errcode);
            if (errcode == 0)
            {
                string access_token = Convert.ToString(ajaxData["access_token"]);
                // Saving the refresh token also records today's day of year, which starts the
                // 20-day window that isOAuth checks.
                saveRefreshToken(Convert.ToString(ajaxData["refresh_token"]));
                string openid = Convert.ToString(ajaxData["openid"]);

                // Only access_token and openid reach the caller, packed as JSON under those two
                // keys.
                Hashtable info = new Hashtable();
                info.Add("access_token", access_token);
                info.Add("openid", openid);

                string strJson = info.toJson();
                LogManager.debug("strJson");
                if (loginCallBack != null)
                {
                    loginCallBack(0, strJson);
                }
            }
            else
            {
                // An API error wipes the stored token, so the next WxLogin asks the native side
                // for a fresh code.
                clearOAuth();
                if (loginCallBack != null)
                {
                    loginCallBack(-1, string.Empty);
                }
            }
        }
    }

    /// <summary>
    /// 刷新token
    /// </summary>
    private void refreshToken()
    {
        // Reads the token back from PlayerPrefs. After clearOAuth this is an empty string.
        refresh_token = PlayerPrefs.GetString(KEY_TOKEN, string.Empty);

        StartCoroutine(_refreshToken());
    }

    /// <summary>
    /// _刷新token
    /// </summary>
    private IEnumerator _refreshToken()
    {
        // The refresh request sends no secret. The refresh_token in the reply is not saved, so the
        // stored day stays that of the original authorization.
        WWWForm form = new WWWForm();
        form.AddField("appid", WX_APP_ID);
        form.AddField("grant_type", "refresh_token");
        form.AddField("refresh_token", refresh_token);
        LogManager.debug("https://api.weixin.qq.com/sns/oauth2/refresh_token?");
        WWW www = new WWW("https://api.weixin.qq.com/sns/oauth2/refresh_token?", form);//新建一个WWW,用于post数据
        yield return www;
        if (www.error != null)
        {
            LogManager.fail("getToken错误:", www.error);
            if (loginCallBack != null)
            {
                loginCallBack(-1, string.Empty);
            }
        }
        else
        {
            LogManager.debug("refreshToken返回");

            Hashtable ajaxData = (Hashtable)MiniJSON.jsonDecode(www.text);
            int errcode = Convert.ToInt32(ajaxData["errcode"]);
            LogManager.debug("errcode", errcode);
            if (errcode == 0)
            {
                string access_token = Convert.ToString(ajaxData["access_token"]);
                string openid = Convert.ToString(ajaxData["openid"]);

                Hashtable info = new Hashtable();
                info.Add("access_token", access_token);
                info.Add("openid", openid);

                string strJson = info.toJson();

                LogManager.debug("strJson");

                if (loginCallBack != null)
                {
                    loginCallBack(0, strJson);
                }
            }
            else
            {
                // As in _getToken, an API error clears the stored token, while a transport error
                // above keeps it.
                clearOAuth();
                if (loginCallBack != null)
                {
                    loginCallBack(-1, string.Empty);
                }
            }
        }
    }

    /// <summary>
    /// 存储微信 token
    /// </summary>
    public void saveRefreshToken(string str)
    {
        refresh_token = str;
        PlayerPrefs.SetString(KEY_TOKEN, refresh_token);
        // Only DayOfYear (1–366) is stored, not a full date. isOAuth compares these day numbers.
        PlayerPrefs.SetInt(KEY_TOKEN_TIME, DateTime.Now.DayOfYear);
    }

    /// <summary>
    /// 微信是否授权
    /// </summary>
    /// <returns></returns>
    public bool isOAuth()
    {
        refresh_token = PlayerPrefs.GetString(KEY_TOKEN, string.Empty);
        int newTime = DateTime.Now.DayOfYear;
        int oldTime = PlayerPrefs.GetInt(KEY_TOKEN_TIME, 0);
        // Example: saved on day 100, today 119 gives 19, which is kept. Today 120 gives 20, so the
        // token is cleared. A missing time reads as 0 and is also treated as expired.
        if (oldTime == 0 || Mathf.Abs(newTime-oldTime) >= 20)
        {
            clearOAuth();
            return false;
        }

        return true;
    }

    /// <summary>
    /// 清楚token
    /// </summary>
    public void clearOAuth()
    {
        PlayerPrefs.DeleteKey(KEY_TOKEN_TIME);
        PlayerPrefs.DeleteKey(KEY_TOKEN);
        // Resets the field to an empty string, matching what refreshToken reads after the keys are
        // deleted.
        refresh_token = string.Empty;
    }

    /// <summary>
    /// 微信登入
    /// </summary>
    /// <param name="callBack"></param>
    public void WxLogin(Action<int, string> callBack)
    {
        // Only the latest callback is kept. Both login paths read this field when their results
        // arrive.
        loginCallBack = callBack;
        // isOAuth clears storage itself when the token is expired, so the getWxCode path starts
        // with no stale token.
        if (isOAuth())
        {
            refreshToken();
        }
        else
        { 
            getWxCode();
        }
    }


    /// <summary>
    /// 分享文本信息到微信 
    /// </summary>
    public void shareText(string str, string type = "0")
    {
        // The share type goes first, then the content. This is the argument order sent to the
        // native method. The default type is "0".
        SDKCall("shareText", type, str);
    }
    /// <summary>
    /// 分享图片信息到微信 
    /// </summary>
    /// <param name="str"></param>
    /// <param name="type"></param>
    public void shareImg(string str, string type = "0")
    {
        SDKCall("shareImg", type, str);
    }

    public void shareUrl(string url,string title,string description, string type = "0")
    {
        // Arguments reach the native method in the order type, url, title, description.
        SDKCall("shareUrl", type, url, title, description);
    }

    /// <summary>
    /// 微信支付
    /// </summary>
    /// <param name="json"></param>
    public void WxPay(string json)
    {
        // The JSON string is forwarded unchanged.
        SDKCall("WxPay", json);
    }

    /// <summary>
    /// 向原生传入必要参数
    /// </summary>
    private void setWxParameter()
    {
        SDKCall("setWxParameter", WX_APP_ID);
    }

}
