/*
 * Flips between two panels like a card. setFront and setVerso show one side at once by scaling the
 * other to zero. turnFront and turnVerso animate the flip: the visible panel's x scale shrinks to
 * 0 in 0.3 s, then the other panel widens from 0 to 1 in 0.3 s. turnStart stores both panels for
 * turnIng to read, so a turn started mid-flip replaces them. When the flip ends, turnFinish sends
 * functionName to eventReceiver if both are set.
 */
using Holoville.HOTween;
using Holoville.HOTween.Core;
using garnotix.units;
using UnityEngine;

namespace com.spring.paohuzi.effect
{
    public class TurnEffect : MonoBehaviour
    {

        public GameObject frontPanle;
        public GameObject versoPanle;
        private GameObject curFrontPanle;
        private GameObject curVersoPanle;
        public GameObject eventReceiver = null;
        public string functionName;
        /// <summary>
        /// isFront is set before any animation runs, so during a flip it already names the side
        /// being turned to.
        /// </summary>
        public bool isFront = false;
        public void setFront()
        {
            isFront = true;
            NGUITools.SetActive(frontPanle,true);
            NGUITools.SetActive(versoPanle,true);
            versoPanle.transform.localScale = Vector3.zero;
            frontPanle.transform.localScale = Vector3.one;
        }
        public void setVerso()
        {
            isFront = false;
            NGUITools.SetActive(frontPanle,true);
            NGUITools.SetActive(versoPanle,true);
            frontPanle.transform.localScale = Vector3.zero;
            versoPanle.transform.localScale = Vector3.one;
        }
        public void turnFront() {
            isFront = true;
            turnStart(versoPanle, frontPanle);
        }
        public void turnVerso() {
            isFront = false;
            turnStart(frontPanle, versoPanle);
           
        }
        void turnStart(GameObject ob1, GameObject  ob2) {
            curVersoPanle = ob1;
            curFrontPanle = ob2;
            NGUITools.SetActive(curFrontPanle, true);
            NGUITools.SetActive(curVersoPanle, true);
            // The incoming panel starts with zero width but full height, so only its x scale
            // changes during the flip.
            curFrontPanle.transform.localScale = new Vector3(0f, 1f, 1f);
            curVersoPanle.transform.localScale = Vector3.one;
            HOTween.To(curVersoPanle.transform, 0.3f, new TweenParms()
                                    .Prop("localScale",  new Vector3(0f, 1f, 1f))
                                    .OnComplete(delegate { turnIng(); }));    
        }
        void turnIng()
        {
            HOTween.To(curFrontPanle.transform, 0.3f, new TweenParms()
                                    .Prop("localScale", Vector3.one)
                                    .OnComplete(delegate { turnFinish(); }));    
        
        }
        void turnFinish() {
            // SendMessage with DontRequireReceiver raises no error when no component on
            // eventReceiver has that method.
            if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
            {
                eventReceiver.SendMessage(functionName, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
