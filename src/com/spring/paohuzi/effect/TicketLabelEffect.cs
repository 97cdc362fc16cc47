/*
 * Shows floating text. setInit sets the label text, then moves the object to `to` and fades the
 * label to transparent over the same duration. The object is destroyed when the fade completes. It
 * needs a UILabel on the same object.
 */
using garnotix.units;
using UnityEngine;
using Holoville.HOTween;


namespace com.spring.paohuzi.effect
{
    public class TicketLabelEffect : MonoBehaviour
    {
        public Vector3 to;
        public float duration;
        private UILabel label;
        public void setInit(string str) {
            label = this.gameObject.GetComponent<UILabel>();
            label.text = str;
            HOTween.To(this.transform, duration, new TweenParms().Prop("localPosition", to));
            HOTween.To(label, duration, new TweenParms().Prop("color", new Color(1f, 1f, 1f, 0f)).OnComplete(delegate { Destroy(this.gameObject); }));
        }
    }
}
