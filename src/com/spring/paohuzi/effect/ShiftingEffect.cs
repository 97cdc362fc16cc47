/*
 * Places an icon sprite next to a label. setText sets the text, then calls show at once if the
 * object is active, or schedules it through GlobalManager.setTimeout if not. show moves the sprite
 * left or right of centre according to style, and with None leaves it where it is. It then clears
 * the pending timeout.
 */
using garnotix.units;
using UnityEngine;
using Holoville.HOTween;

namespace com.spring.paohuzi.effect
{
    public class ShiftingEffect : MonoBehaviour
    {
        public enum Style
        {
            None,
            Left,
            Right
        }

        public Style style;
        private GameObject ob;
        public UILabel label;

        public UISprite spriteOb;

        public void setText(string str) {
            label.text = str;
            if (this.gameObject.activeInHierarchy)
            {
                show();
            }
            else {
                GlobalManager.setTimeout(show, 1000);
            }
        }

        public void show()
        {
            if (ob == null)
            {
                ob = label.gameObject;
                // Runs on the first call only: the label is shifted right by a quarter of the
                // sprite's x scale. ob is set just before, so later calls do not shift it again.
                ob.transform.localPosition = new Vector3(spriteOb.transform.localScale.x / 4, ob.transform.localPosition.y, ob.transform.localPosition.z);
            }
            //计算坐标
            float posx = label.width / 2 + spriteOb.width / 2 + 4;
            // With a 100-wide label and a 20-wide sprite, posx is 50 + 10 + 4 = 64.
            if (style == Style.Left)
            {
                spriteOb.transform.localPosition = new Vector3(-posx, spriteOb.transform.localPosition.y, spriteOb.transform.localPosition.z);
            }
            else if (style == Style.Right)
            {
                spriteOb.transform.localPosition = new Vector3(posx, spriteOb.transform.localPosition.y, spriteOb.transform.localPosition.z);
            }
            GlobalManager.removeTimeout(show);
        }

    }
}
