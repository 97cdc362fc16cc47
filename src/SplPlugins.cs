using UnityEngine;
using garnotix.units;
using SimpleJson;
public class SplPlugins : MonoBehaviour
{
    string subjectText;

    public static int networkType;
    public static string accessToken;
    public static string openId;
    public static string roomId;

    public static System.Action<string> mLinksBack;
    public static System.Action<int> mPayBack;


    /// <summary>
    /// 电池电量
    /// </summary>
    public static float getBattery()
    {

#if UNITY_ANDROID
        using (AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = ajc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                float level = jo.CallStatic<int>("getBattery");
                LogManager.debug("=====openId=====", level);
                return level / 100.0f;
            }
        }
#endif
        return 1;
    }

    //支付宝充值
    //subject、 body 、 total_fee、appOrderId。
    public static void PayZhifubao(string subject, string body, string total_fee, string appOrderId)
    {
        using (AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = ajc.GetStatic<AndroidJavaObject>("currentActivity"))
            {

                jo.Call("zhifubaoActivity", "芒果跑胡子:" + subject, body, total_fee, appOrderId);
            }
        }
    }

    //支付宝充值
    public static void zhifubaoPay(string data)
    {
        using (AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = ajc.GetStatic<AndroidJavaObject>("currentActivity"))
            {

                jo.Call("zhifubaoPay",data);
            }
        }
    }

    void servceType(string str)
    {
        networkType = int.Parse(str);
    }

    void getAccessToken(string token)
    {
        accessToken = token;
    }

    void getId(string id)
    {
        openId = id;
        LogManager.debug("=====openId=====", openId);

    }

    void PayZhifubao(string str)
    {
        int code = int.Parse(str);
        if (mPayBack != null) mPayBack(code);
    }

    void weixing(string str)
    {
        LogManager.debug("=====weixing=====", str);
        if (mPayBack != null) mPayBack(int.Parse(str));
    }

    /// <summary>
    /// android 邀请拿到房间号，加入
    /// </summary>
    /// <param name="str"></param>
    void mLinkUri(string str)
    {
        LogManager.debug("=====mLinkUri=====", str);
        JsonObject dict = SimpleJson.SimpleJson.DeserializeObject(str) as JsonObject;
        if (dict.ContainsKey("roomId"))
        {

            roomId = dict["roomId"].ToString();
            if (mLinksBack != null)
            {

                mLinksBack(roomId);
            }
        }
    }
}
