/*
 * Slides this object in local space from fromV to toV over two seconds, starting from Start. The
 * object is destroyed when the tween completes or when it is disabled.
 */
using UnityEngine;
using Holoville.HOTween;
public class JionEffect : MonoBehaviour {
    public Vector3 fromV = new Vector3(900f, 0f, 0f);
    public Vector3 toV = new Vector3(-1000f, 0f, 0f);


    public void Init() {
        this.transform.localPosition = fromV;
        HOTween.To(transform, 2f, new TweenParms()
                               .Prop("localPosition", toV)
                               .OnComplete(deleMy));
	}

    void Start() {
        Init();
    
    }
    void OnDisable() {
        Destroy(this.gameObject);
    }
    /// <summary>
    /// 删除自己
    /// </summary>
    public void deleMy() {
        Destroy(this.gameObject);
    }
}
