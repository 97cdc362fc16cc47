/*
 * Sets global runtime options at startup, forwards the app's pause state to PhotonClient, asks for
 * confirmation on Escape, and disconnects PhotonClient when the app quits.
 */
using UnityEngine;
using com.spring.paohuzi.socket;
using garnotix.units;

namespace com.spring.paohuzi
{
    public class StartUp : MonoBehaviour
    {
        void Start()
        {
            
            Application.targetFrameRate = 30;
            Input.multiTouchEnabled= false;
            // -1 is Unity's SleepTimeout.NeverSleep, which keeps the screen from dimming.
            Screen.sleepTimeout = -1;
            Application.runInBackground = true;
            GlobalManager.onApplicationPause.addEvent(msg => {
                LogManager.debug(msg.args);
                // While paused, a background thread keeps the heartbeat going.
                PhotonClient.runInBackground((bool)msg.args[0]);
            });
        }

        void Update()
        {
            // GetKey is true on every frame the key is held, so choosePrompt runs once per frame
            // while Escape stays down.
            if (Input.GetKey(KeyCode.Escape))
            {
                Game.game.choosePrompt("你确认要退出游戏？", "exit", string.Empty, this);
            }
        }

        void exit()
        {
            Application.Quit();
        }

        void OnApplicationQuit()
        {
             PhotonClient.disConnect();
        }
    }
}
