/*
 * Shows an emote for duration milliseconds and then hides itself. Ids below 100 use a static
 * sprite named by the id. Larger ids use an animation whose frames are prefixed by the id,
 * starting from the id plus "_01", so 105 gives "105_01".
 */
using com.spring.garnotix.units;
using garnotix.units;
using UnityEngine;

namespace com.spring.paohuzi.prefab
{
    public class LookFrame : MonoBehaviour
    {
        public UISprite lookSprite;
        public UISprite lookVipSprite;
        public UISpriteAnimation lookVipSpriteAnimation;
        public int duration = 3000;
        public void init(int spriteId)
        {
            // Dropping the pending hide first makes a new emote restart the full duration instead
            // of vanishing early.
            GlobalManager.removeInterval(unShow);
            this.gameObject.SetActive(true);
            if (spriteId < 100)
            {
                this.lookSprite.gameObject.SetActive(true);
                this.lookVipSprite.gameObject.SetActive(false);

                this.lookSprite.spriteName = spriteId + string.Empty;
            }
            else
            {
                this.lookVipSprite.gameObject.SetActive(true);
                this.lookSprite.gameObject.SetActive(false);
                this.lookVipSprite.spriteName = spriteId + "_01";

                this.lookVipSpriteAnimation.namePrefix = spriteId + string.Empty;

            }

            GlobalManager.setInterval(unShow, duration, 0);
        }

        public void unShow()
        {
            GlobalManager.removeInterval(unShow);
            this.gameObject.SetActive(false);
        }

    }
}
