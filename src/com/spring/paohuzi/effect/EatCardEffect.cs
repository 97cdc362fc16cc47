/*
 * Animates a popup. setInit picks the text sprite, starts an endless scale pulse and schedules
 * removal through GlobalManager. startHu plays a larger burst: it scales the effect and the text
 * up, then fades the text and destroys the object. DestroyMy can be reached from the timeout, from
 * the fade or from OnDisable; each path clears the timeout and destroys the object.
 */
using Holoville.HOTween;
using Holoville.HOTween.Core;
using garnotix.units;
using UnityEngine;

namespace com.spring.paohuzi.effect
{
    public class EatCardEffect:MonoBehaviour
    {

        public Transform effect;

        public UISprite textSprite;

    	/// <summary>
    	/// The type selects the sprite, so type 3 shows "effect_3". The object pulses to 1.5 and back,
    	/// 0.3 s each way, until its removal one second later.
    	/// </summary>
    	public void setInit (byte type)
    	{
            textSprite.spriteName = "effect_" + type;
            TweenParms tp = new TweenParms();
            tp.Prop("localScale", new Vector3(1.5f, 1.5f,1f));
            tp.Ease(EaseType.Linear);
            tp.Loops(-1, LoopType.Yoyo);
            HOTween.To(this.transform, 0.3f, tp);
             GlobalManager.setTimeout(DestroyMy, 1000);
        }
        public void startHu()
        {
            // The effect transform grows to 3 over 0.5 s, then settles back to 1.5 over another
            // 0.5 s.
            HOTween.To(this.effect, 0.5f, new TweenParms()
                                    .Prop("localScale", new Vector3(3f, 3f, 1f))
                                    .OnComplete(delegate { HOTween.To(this.effect, 0.5f, new TweenParms().Prop("localScale", new Vector3(1.5f, 1.5f, 1f))); }));
            // The text stretches to 3 by 2.5 over one second, then fades to alpha 0 in 0.5 s, and
            // the object is destroyed when the fade ends.
            HOTween.To(textSprite.transform, 1f, new TweenParms()
                                    .Prop("localScale", new Vector3(3f, 2.5f, 1f))
                                     .OnComplete(delegate { HOTween.To(textSprite, 0.5f, new TweenParms().Prop("color", new Color(1f, 1f, 1f, 0f)).OnComplete(delegate { DestroyMy(); })); }));		
        }
        void DestroyMy() {
            // Clears any timeout registration left by setInit before destroying the object.
            GlobalManager.removeTimeout(DestroyMy);
            Destroy(this.gameObject);
        }
        void OnDisable() {
            DestroyMy();
        }
    }
}
