/*
 * One row of the match-record list. setItemData fills it for the local player with no callback.
 * setInit writes the room labels, puts the given user's results in frameList[0] and everyone
 * else's in the other frames, and returns that user's total score, or 0 if the user is absent.
 * OnClickDetails runs the optional callback and then asks the server for the detailed record of
 * the stored seqId.
 */
using com.spring.cyvatra.units.dragList;
using com.spring.paohuzi.domain;
using com.spring.paohuzi.socket;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.spring.paohuzi.prefab
{
    public class RecordPrefab : DragListItemControl
    {
        public UILabel roomdIDLabel;
        public UILabel timeLabel;
        public UILabel roundLabel;
        public List<BalanceFrame> frameList;
        public UISprite spriteIsWin;
        private int roomdSeqId;

        private Action clickCallBack;

        public override void setItemData(object data)
        {
            this.itemData = data;
            ShareRoomdData srd = this.itemData as ShareRoomdData;
            setInit(srd, Game.game.myPlayer.UserId, null);
        }

        public int setInit(ShareRoomdData srd, int userId, Action ac,string head="")
        {
            int curScore = 0;
            this.clickCallBack = ac;
            // Each label is null-checked, so prefab variants may leave any of them unassigned.
            if (this.roomdIDLabel!=null)
                this.roomdIDLabel.text = srd.roomdId + string.Empty;
            if (this.timeLabel != null)
                this.timeLabel.text = srd.timeStr;
            if (this.roundLabel!=null)
                this.roundLabel.text = "第\n"+ srd.round+ "\n局";

            // Other players take frames in the order of splDict.Values, starting at 1 and wrapping
            // to 0 after 2. Two other players land in frames 1 and 2, so frameList needs three
            // entries.
            int index = 1;

            this.roomdSeqId = srd.seqId;//详细战报

            //注册面板设置数据
            foreach(SharePlayerData spl in srd.splDict.Values)
            {
                BalanceFrame frame = frameList[0];

                if (userId == spl.userId)
                {
                    if(this.spriteIsWin != null)
                    {
						if (spl.isWin == 1)
						{
							this.spriteIsWin.spriteName = "MG45";
						}
						else if (spl.isWin == 2)
						{
							this.spriteIsWin.spriteName = "MG44";
						}
						else
						{
							this.spriteIsWin.spriteName = "MG46";
						}
					}
					
                    curScore = spl.totalScore;
                }
                else
                {
                    frame = frameList[index];
                    index++;
                    if (index > 2)
                    {
                        index = 0;
                    }
                }

                // Losses are the remaining games: a total of 8 with 3 wins and 1 draw shows
                // "3胜4负".
                int lose = spl.total - spl.win - spl.draw;

                string battleStr = spl.win + "胜" + lose + "负";

                frame.setInit2(spl.nickName, head, spl.spring + string.Empty, spl.bomb + string.Empty, battleStr, spl.totalScore + string.Empty, 0, spl.curScore + string.Empty, null);

            }

            return curScore;
        }

        //查看详情
        public void OnClickDetails()
        {
            if (this.clickCallBack != null)
            {
                this.clickCallBack();
            }
            GameClient.GetShareLogDetail(roomdSeqId);
        }
    }
}
