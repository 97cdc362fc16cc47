/*
 * Shows the device's network type and battery level in two NGUI sprites. It refreshes once on
 * enable and then through a GlobalManager interval, which is removed again on disable.
 */
using UnityEngine;
using garnotix.units;

namespace com.spring.paohuzi.effect
{
    public class BatteryNet : MonoBehaviour
    {
        public UISprite batterySprite;
        public UISprite NetSprite;

        private void OnEnable()
        {
            setBattery();
            GlobalManager.setInterval(setBattery, 60000, 0);
        }

        private void OnDisable()
        {
            GlobalManager.removeInterval(setBattery);
        }

        /// <summary>
        /// Exactly one of the three reachability checks can match. No connection clears the network
        /// sprite, while local network and mobile data each pick their own sprite and resize it
        /// with MakePixelPerfect.
        /// </summary>
        private void setBattery()
        {

            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                NetSprite.spriteName = string.Empty;
                LogManager.debug("没有联网！！！");
            }
            if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
            {
                LogManager.debug("使用Wi-Fi！！！");
                NetSprite.spriteName = "MG75";
                NetSprite.MakePixelPerfect();
            }
            if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
            {
                LogManager.debug("使用移动网络！！！");
                NetSprite.spriteName = "MG74";
                NetSprite.MakePixelPerfect();
            }
            // NGUI fills the battery sprite by fillAmount as a 0 to 1 fraction, and the plugin
            // value is used as it comes.
            batterySprite.fillAmount = SplPlugins.getBattery();
        }
    }
}
