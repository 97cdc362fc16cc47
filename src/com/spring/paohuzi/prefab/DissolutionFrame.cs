/*
 * Runs the dialog for a vote on dissolving the room. setInit fills the header with the requester's
 * name, one row per player and a countdown, then shows the dialog and its buttons. The countdown
 * ticks through setInterval and stops at zero or when the object is disabled. Server results
 * arrive through setPlayer, which updates a row and hides the buttons once the local player has
 * voted; the buttons themselves only send the vote through GameClient.
 */
using com.spring.garnotix.units;
using com.spring.paohuzi.effect;
using com.spring.paohuzi.socket;
using com.spring.paohuzi.units;
using garnotix.units;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.spring.paohuzi.prefab
{
    public class DissolutionFrame : MonoBehaviour
    {
        public List<QLabelEffect> labelPlayerList = new List<QLabelEffect>();
        public QLabelEffect labelContent;
        public UILabel labelContent2;
        public UILabel labelTime;
        public GameObject buttonYes;
        public GameObject buttonNo;

        public string[] playerName = new string[3];
        string helpTile = "[7A3300FF]玩家[-][0][7A3300FF]申请解散房间。";
        string helpTile2 = "[7A3300FF]3人同意则房间立即解散。如果[-][1][7A3300FF]内未做出选择，则默认同意解散房间。请大家做出选择。[-]";
        int playTime = 0;
        float startTime = 0;

        /// <summary>
        /// name0 is the requester, and name1 to name3 fill rows 0 to 2, so labelPlayerList needs at
        /// least three entries. The [0] and [1] placeholders are replaced with red NGUI
        /// colour-tagged text.
        /// </summary>
        public void setInit(string name0,string name1, string name2, string name3,int time)
        {
            string text = helpTile.Replace("[0]", "[FF0000FF]" + name0 + "[-]");
            labelContent.setEmojiText(text);

            labelContent2.text = helpTile2.Replace("[1]","[ff0000ff]"+time+"s[-]");

            playTime = time;

            playerName[0] = name1;
            playerName[1] = name2;
            playerName[2] = name3;

            for (int i = 0; i < 3; i++)
            {
                QLabelEffect labelPlayer = labelPlayerList[i];
                labelPlayer.setEmojiText(playerName[i]+":等待选择");
            }

            this.labelTime.text = playTime+string.Empty;

            this.startTime = Time.time;
            GlobalManager.setInterval(setTime, 1000, playTime);

            this.gameObject.SetActive(true);

            this.buttonYes.SetActive(true);
            this.buttonNo.SetActive(true);
        }
        public void setPlayer(int index,int code,bool isMyButton=false)
        {
			QLabelEffect labelPlayer = labelPlayerList[index];
			string playerName = this.playerName[index];

            switch (code)
            {
                // Codes 0 and 1 both show agreement, and any other code leaves the row unchanged.
                case 0://不管同意不同意和超时都发0
                    labelPlayer.setEmojiText(playerName + ":同意");
                    break;
                case 1://1,通知客户端我同意
                    labelPlayer.setEmojiText(playerName + ":同意");
                    break;
                case 2://2,通知客户端我拒绝解散房间
                    labelPlayer.setEmojiText(playerName + ":不同意");
                    break;
            }

            if(isMyButton)
            {
                this.buttonYes.SetActive(false);
                this.buttonNo.SetActive(false);
            }
        }

        private void OnDisable()
        {
            GlobalManager.removeInterval(setTime);
        }


        /// <summary>
        /// Remaining time comes from elapsed real time rather than from counting ticks. With
        /// playTime 60 and 1.2 s elapsed, the ceiling gives 2 and the label shows 58.
        /// </summary>
        void setTime()
        {
            int seconds = Mathf.CeilToInt( Time.time - this.startTime);

            seconds = playTime - seconds;
            if (seconds < 0)
            {
                seconds = 0;

                GlobalManager.removeInterval(setTime);
            }
            labelTime.text = string.Empty+seconds;
        }

        public void ButtonYes()
        {
            GameClient.CloseShareRoom((int)ApplyCloseRoom.Agree);
        }
        public void ButtonNo()
        {
            GameClient.CloseShareRoom((int)ApplyCloseRoom.Reject);
        }


    }
}
