/*
 * Blinks spriteOb at random intervals. Update waits until nextTime, and showEyeAnim then sets the
 * next time, turns the sprite on and plays a sequence that turns it off after 0.2 to 0.4 seconds.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
public class EyeSpriteEffec : MonoBehaviour {
    public GameObject spriteOb;
    float randTime;
    float nextTime;
	// Use this for initialization
	void Start () {
        randTime = UnityEngine.Random.Range(3, 6);
        nextTime = Time.time + randTime;
	}
	
	// Update is called once per frame
	void Update () {
        if (Time.time > nextTime)
        {
            showEyeAnim();
        }
	}

    void showEyeAnim()
    {
        // The integer overload of Random.Range excludes 6, so the wait is 3, 4 or 5 whole seconds.
        randTime = UnityEngine.Random.Range(3, 6);
        nextTime = Time.time + randTime;
        spriteOb.SetActive(true);
        float delaytime = UnityEngine.Random.Range(0.2f, 0.4f);
        Sequence blink = new Sequence();
        blink.AppendInterval(delaytime);
        blink.AppendCallback(delegate()
        {
            spriteOb.SetActive(false);
        });
        
        blink.Play();
    }
}
