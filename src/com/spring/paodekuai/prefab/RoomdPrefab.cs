/*
 * Fills one shared-room entry with its id, round progress, time left before the room is dissolved
 * and online count. On click it passes the stored room id to the callback given to setInit.
 */
using System;
using UnityEngine;
using com.spring.paohuzi.domain;

namespace com.spring.paodekuai.prefab
{
	public class RoomdPrefab : MonoBehaviour
	{
		public UILabel roomdIDLabel;
		public UILabel timeLabel;
		public UILabel roundLabel;
		public UILabel onlineLabel;

        private Action<int> clickCallBack;

        int roomdId;

		public void setInit(ShareRoomdData srd, Action<int> ac)
        {
            this.roomdId = srd.roomdId;


            this.roomdIDLabel.text = srd.roomdId+string.Empty;
            this.roundLabel.text = "第" + srd.round+"/"+srd.totalCount + "局";

            // overTime is read as seconds. Whole hours are shown when there is at least one, so
            // 5400 gives "1小时". Below an hour the minutes are shown, so 300 gives "5分钟", and under
            // a minute shows the fixed text.
            TimeSpan ts = new TimeSpan(0,0,srd.overTime);


            string timeStr = string.Empty;
            if ((int)ts.TotalHours > 0)
            {
                timeStr = ((int)ts.TotalHours).ToString() + "小时";
            }
            else if(ts.Hours == 0&& ts.Minutes > 0)
            {
                timeStr = ts.Minutes.ToString() + "分钟";
            }else if (ts.Hours == 0 && ts.Minutes == 0)
            {
                timeStr = "不到1分钟";
            }

            this.timeLabel.text = "距离解散房间约"+timeStr;
            this.onlineLabel.text = srd.onLineCount + "/3";

            this.clickCallBack = ac;
        }
        //监听查看详情
        public void OnClickDetails()
        {
			if (this.clickCallBack != null)
			{
				this.clickCallBack(roomdId);
			}
		}
	}
}
