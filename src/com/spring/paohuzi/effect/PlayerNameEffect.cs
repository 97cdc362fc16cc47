/*
 * Switches a panel between two positions. While the effect is on, Update counts frames, and every
 * duration + 1 frames it tweens the object 30 units down to the money view or back to the origin
 * for the name view. isName holds the current view and decides which way the next switch goes.
 * OnDisable resets the counter, both flags and the position.
 */
using UnityEngine;
using Holoville.HOTween;

namespace com.spring.paohuzi.effect
{
    public class PlayerNameEffect : MonoBehaviour
    {
        private int times = 0;
        public int duration = 400;
        private bool isEffect=false;
        private bool isName=false;
        /// <summary>
        /// Turning the effect on or off restarts the frame count, so the first switch always waits
        /// a full cycle.
        /// </summary>
        public void OnAndOffEffect(bool isOn) {
            times = 0;
            isEffect = isOn;
        }
        public void showMoney() {
            HOTween.To(transform, 0.5f, new TweenParms()
                                        .Prop("localPosition", new Vector3(0f, -30f, 0f)));
            isName = true;
        }
        public void showName()
        {
            HOTween.To(transform, 0.5f, new TweenParms()
                                        .Prop("localPosition", Vector3.zero)); 
            isName = false;
        }
        /// <summary>
        /// Jumps straight to the name position, with no tween, and marks the name view as current.
        /// </summary>
        public void setName() {
            isName = false;
            transform.localPosition = Vector3.zero;
        }
        // Update is called once per frame
        void Update()
        {
            if (isEffect)
            {
                // With the default duration of 400, times passes 400 on the 401st counted frame,
                // so the view switches every 401 frames.
                if (++times > duration)
                {
                    times = 0;
                    if (isName)
                    {
                        showName();
                    }
                    else
                    {
                        showMoney();
                    }
                }
            }
        }
        void OnDisable() {
            isName = false;
            isEffect = false;
            transform.localPosition = Vector3.zero;
            times = 0;
        }
    }
}
