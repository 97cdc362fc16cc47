/*
 * Holds per-room state for an online room panel built on RoomPanel and adds no methods of its own.
 * Counters and flags start at zero or false and the collections start empty, so a new panel begins
 * with no rounds, no stored events, no seat mapping and no queued messages. Only duration is given
 * a nonzero default.
 */
using ALMETRA.Operations;
using ExitGames.Client.Photon;
using UnityEngine;
using System.Collections.Generic;
using com.spring.paodekuai.card;
using com.spring.paohuzi.domain;
using com.spring.paohuzi.prefab;
using garnotix.units;
namespace com.spring.paodekuai
{
    public class RoomPanelOL : RoomPanel
    {
        private EventData gameOverInfo;
        public int rounds= 0;
        int startTime = 0;
        /// <summary>
        /// 当前时间
        /// </summary>
        int curTime = 0;
        /// <summary>
        /// 总时间
        /// </summary>
        int playTime = 0;
        int balanceTime = 0;
        private EventData gameAllInfo;
        bool isSendPlay = false;                //  是否已经发送出牌指令 
        /// <summary>
        /// duration is public and starts at 200, so a value set in the inspector replaces it,
        /// unlike the private counters around it.
        /// </summary>
        public int duration=200;
        int userCurGrade;                       // 当前玩家的掌上豆

        bool isPlayTaskEffect;                  //  是否播放过玩家完成每日任务的动画 
        bool isPlayUpGradeEffect;               //  是否播放过玩家升级的动画 

        bool isAndroidPlayer;                   //  myframe是否是机器人 

        bool isShowButton;

        /// <summary>
        /// 是否播放teshuyuyin
        /// </summary>
        public bool isPlayMessage = false;
        /// <summary>
        /// 是否比赛结束
        /// </summary>
        bool isMatchGameOver;

        /// <summary>
        /// 比赛局数
        /// </summary>
        int curMatchScore = 0;

        /// <summary>
        /// 游戏数据是否更新
        /// </summary>
        bool isGameData = false;

        /// <summary>
        /// 是否是比赛场
        /// </summary>
        bool isMatch = false;

        /// <summary>
        /// 是否已经结算完毕
        /// </summary>
        bool isRoundOver = false;

        /// <summary>
        /// Both dictionaries are created at declaration, so they are never null. Both are keyed by
        /// int, and outCardEventDict keeps a whole EventData per key.
        /// </summary>
        public Dictionary<int, int> seatLocationDict = new Dictionary<int, int>();
        public Dictionary<int, EventData> outCardEventDict = new Dictionary<int, EventData>();
       
        /// <summary>
        /// Created empty at declaration, so readers can iterate it without a null check.
        /// </summary>
        public List<string> messageList = new List<string>();
        bool isInRoom;

        bool isAutomatic;

      
        int times = 0;

        /// <summary>
        /// Stage ids are bytes, so they range from 0 to 255.
        /// </summary>
        byte curStageId;
        byte endStageId;

    }
}
