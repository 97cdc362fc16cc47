/*
 * Keeps one persistent share component that remembers the last thing shared and sends it again
 * through WeiXingSDk once a share type is picked. shareText, shareImg and shareUrl store the
 * content, point shareAction at the matching wx method, and start a share with type "1", either
 * right away or, for images, after a one-second coroutine. chooseShareType then stores the chosen
 * type, reruns shareAction with it and hides the first child object.
 */
using UnityEngine;
using System.Collections;
using garnotix.units;
/// <summary>
/// 分享面板
/// </summary>
public class SharePanel : MonoBehaviour
{

    static SharePanel _instance;
    string shareType;
    string shareContent;
    string url;
    string title;
    string description;
    string pngbytes;

    GameObject childOb;

    static object _lock = new object();
    System.Action shareAction;

    /// <summary>
    /// Builds or finds the single instance while holding _lock. It reuses the component on an
    /// existing "sharePanel" object; otherwise it creates that object, keeps it across scene loads
    /// and adds the component. If an existing "sharePanel" has no SharePanel component, _instance
    /// stays null and is looked up again on the next call.
    /// </summary>
    public static SharePanel InitCallback()
    {
        lock (_lock)
        {
            if (_instance == null)
            {
                GameObject ob = GameObject.Find("sharePanel");
                if (ob == null)
                {
                    ob = new GameObject("sharePanel");
                    DontDestroyOnLoad(ob);
                    _instance = ob.AddComponent<SharePanel>();
                }
                else
                {
                    _instance = ob.GetComponent<SharePanel>();
                }
            }
            return _instance;
        }
    }
    void Start()
    {
        // A panel created by InitCallback has no child, and so no childOb.
        if (transform.childCount > 0) childOb = transform.GetChild(0).gameObject;
    }

    /// <summary>
    /// The type is stored before shareAction runs because each wx method reads shareType. Before
    /// any share call, shareAction is null, and only the child is hidden.
    /// </summary>
    public void chooseShareType(string type)
    {
        shareType = type;
        if (shareAction != null)
        {
            shareAction();
        }
        if (childOb != null) childOb.SetActive(false);
    }

    public void shareText(string str)
    {
        shareContent = str;
        shareAction = wxShareText;
        WeiXingSDk.InitCallback().shareText(shareContent,"1");
    }
   
    public void shareImg()
    {
        // The screenshot is written asynchronously, so the share is delayed in shareShotLater.
        Application.CaptureScreenshot("shareShot.PNG");

        // shareContent holds the full file path that both shareShotLater and wxShareImg pass to
        // WeiXingSDk.
        shareContent = Application.persistentDataPath + "/shareShot.PNG";
        shareAction = wxShareImg;
        StartCoroutine(shareShotLater());


    }

    public void shareUrl(string url1, string title1, string description, string pngbytes1 = "")
    {
        url = url1;
        title = title1;
        // The description argument lands in shareContent, which wxShareUrl sends again as the
        // description.
        shareContent = description;
        shareAction = wxShareUrl;
        pngbytes = pngbytes1;
        WeiXingSDk.InitCallback().shareUrl(url, title, shareContent, "1");
    }

    public void wxShareText()
    {
        WeiXingSDk.InitCallback().shareText(shareContent, shareType);
    }

    public void wxShareImg()
    {
        WeiXingSDk.InitCallback().shareImg(shareContent, shareType);
    }

    public void wxShareUrl()
    {
        WeiXingSDk.InitCallback().shareUrl(url, title, shareContent, shareType);
    }

    /// <summary>
    /// Waits one second and then sends the captured file with type "1". A later chooseShareType
    /// resends the same path through wxShareImg with the chosen type.
    /// </summary>
    IEnumerator shareShotLater()
    {
        yield return new WaitForSeconds(1);
        WeiXingSDk.InitCallback().shareImg(shareContent, "1");
    }
}
