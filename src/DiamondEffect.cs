/*
 * Spawns star sprites at random points over the area of this object's BoxCollider, taking one
 * quadrant around the centre per star in a fixed rotation. Each star pulses in scale and fades
 * out. The stars are children of this object, so they go with it when DeleteMy destroys it. Init
 * only sets the label text.
 */
using System;
using garnotix.units;
using UnityEngine;
using Holoville.HOTween;


/// <summary>
/// Spawns a twinkling star sprite around this object every ninth frame and removes the whole effect
/// once the GlobalManager timeout set in Start fires or the object is disabled.
/// </summary>
public class DiamondEffect : MonoBehaviour {
    public UILabel diamondLabel;
    private int timer=0;
    private BoxCollider boxCollider;
    private int count = 0;
    public int duration = 120;
    private int timers = 0;
 
	// Use this for initialization
	void Start () {
        // Update reads this collider's size for every star, so the object needs a BoxCollider;
        // half its size bounds where stars land.
        boxCollider = this.gameObject.GetComponent<BoxCollider>();
        GlobalManager.setTimeout(DeleteMy, 3000);
	}
    public void Init(string str) {
        diamondLabel.text = str;
    }
	// Update is called once per frame
	void Update () {
        ++timers;
        timer++;
        if (timer > 8)
        {
            timer = 0;
            GameObject diamondObj = new GameObject("xingxing");
            UISprite diamondSprite=diamondObj.AddComponent<UISprite>();
            diamondSprite.atlas=(UIAtlas)Resources.Load("effectAtlas",typeof(UIAtlas));

            diamondSprite.spriteName = "xingxing";
            diamondSprite.depth = 3;
            diamondObj.transform.parent = this.transform;
            // The star starts at zero scale. The first tween grows it to a random size between 1
            // and 2, then loops forever between zero and that size, at 0.5 s per leg.
            diamondObj.transform.localScale = new Vector3(0f,0f,0f);
            float scale = UnityEngine.Random.Range(1f, 2f);

             HOTween.To(diamondObj.transform, 0.5f,
                                   new TweenParms().Prop("localScale", new Vector3(scale, scale, 1f))
                                 .Loops(-1,LoopType.YoyoInverse)
                                 .Ease(EaseType.Linear));
          // The fade waits 0.5 s, then takes 0.5 s to reach alpha 0, so a star is invisible about
          // one second after it spawns while its scale loop goes on.
          Holoville.HOTween.HOTween.To(diamondSprite, 0.5f, new TweenParms().Prop("color", new Color(1f, 1f, 1f, 0f)).Delay(0.5f));
            // For a collider 200 by 100, realX is 100 and realY is 50; with count 1 the star lands
            // at x in [-100, 0] and y in [0, 50].
            float realX=boxCollider.size.x/2;
            float realY= boxCollider.size.y/2;
            // count picks the quadrant: 0 is +x +y, 1 is -x +y, 2 is +x -y and any other value is
            // -x -y.
            if (count == 0)
            {
                realX = UnityEngine.Random.Range(0f, realX);
                realY = UnityEngine.Random.Range(0f, realY);
            }
            else if (count == 1)
            {
                realX = UnityEngine.Random.Range(-realX,0f);
                realY = UnityEngine.Random.Range(0f, realY);
            }
            else if (count == 2)
            {
                realX = UnityEngine.Random.Range(0f, realX);
                realY = UnityEngine.Random.Range(-realY, 0f);
            }
            else
            {
                realX = UnityEngine.Random.Range(-realX, 0f);
                realY = UnityEngine.Random.Range(-realY, 0f);  
            }
            diamondObj.transform.localPosition = new Vector3(realX, realY, 0f);
            // count runs 0, 1, 2, 3 and back to 0, so four stars in a row cover all four
            // quadrants.
            if(++count > 3) count = 0;
        }
	}
    void DeleteMy() {
        // The registration made in Start is cleared before the destroy, whether this runs from the
        // timeout or from OnDisable.
        GlobalManager.removeTimeout(DeleteMy);
        Destroy(this.gameObject);
    }
    void OnDisable() {
        DeleteMy();
    }
}
