/*
 * Wraps HOTween so callers can tween one or several properties of any object by name, with a
 * duration, delay and ease, and optionally get a callback that receives the target. The target and
 * the callback are packed into an object array as the tween event's parameters. TweenEnd unpacks
 * them and invokes the callback with the target. KillAllTween stops every HOTween tween.
 */
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using System;


namespace com.spring.units
{
    public class MyTween
    {
        /// <summary>
        /// Tweens the property.
        /// </summary>
        /// <param name="targetObj">Target object.</param>
        /// <param name="propertyStr">Property string.</param>
        /// <param name="p_value">P_value.</param>
        /// <param name="tTime">T time.</param>
        /// <param name="dTime">D time.</param>
        /// <param name="callBack">Call back.</param>
        /// 
        //callType 1表示OnStart 2表示OnComplete
        public static void TweenProperty(object targetObj, string propertyStr, object p_value, float tTime, float dTime, EaseType easeType,Action<object> callBack = null,int callType=2)
        {
            TweenParms tp = new TweenParms();
            tp.Prop(propertyStr, p_value);
            tp.Ease(easeType);
            tp.Delay(dTime);
            if (callBack != null)
            {
                // Any callType other than 1 or 2 registers no callback, so callBack is never
                // called.
                if(callType==1)
                    tp.OnStart(TweenEnd, new object[] { targetObj, callBack });
                else if(callType==2)
                    tp.OnComplete(TweenEnd, new object[] { targetObj, callBack });
            }
            // The delay runs before the tween, so the total time is dTime + tTime. With dTime 0.5
            // and tTime 1, the property reaches p_value 1.5 s after the call.
            HOTween.To(targetObj, tTime,tp); 
        }

        /// <summary>
        /// Tweens the property.
        /// </summary>
        /// <param name="targetObj">Target object.</param>
        /// <param name="propertyStr">Property string.</param>
        /// <param name="p_value">P_value.</param>
        /// <param name="tTime">T time.</param>
        /// <param name="dTime">D time.</param>
        /// <param name="callBack">Call back.</param>
        public static void TweenMoreProperty(object targetObj, Dictionary<string, object> propertyDic, float tTime, float dTime, EaseType easeType, Action<object> callBack = null,string aType="")
        {
            TweenParms tp = new TweenParms();
             // Every entry becomes a Prop on one TweenParms, so all properties share the same
             // duration, delay, ease and callback.
             foreach(KeyValuePair<string,object> kp in propertyDic)
             {
                tp.Prop(kp.Key, kp.Value);
            }
            tp.Ease(easeType);
            tp.Delay(dTime);
            if (callBack != null) {
                // Only the exact string "OnPlay" selects OnPlay. Any other aType, including the
                // empty default, falls back to OnComplete.
                if (aType == "OnPlay")
                {
                    tp.OnPlay(TweenEnd, new object[] { targetObj, callBack });
                }
                else
                {
                    tp.OnComplete(TweenEnd, new object[] { targetObj, callBack });
                }
            }
            HOTween.To(targetObj, tTime, tp);
        }


        protected static void TweenEnd(TweenEvent eTween)
        {
            // parms is the array packed by TweenProperty or TweenMoreProperty: index 0 holds the
            // target and index 1 the callback. The casts rely on that layout.
            object targetObj = ((object[])(eTween.parms))[0];
            // as yields null when the entry is not an Action<object>, and the null check then
            // skips the call.
            Action<object> callBack =((object[])(eTween.parms))[1] as Action<object>;
            if (callBack != null)
            {
                callBack(targetObj);
            }
        }

        public static void KillAllTween()
        {
            HOTween.Kill();

        }


    }

}
