/*
 * Holds a player's profile and per-round card state, and notifies DataBase listeners after each
 * update. parse copies only the fields whose keys are present in the PhotonData. isReady, RoomId
 * and isInRoomd are reset to defaults first, while all other fields keep their previous values.
 * Init resets only the round fields and card lists.
 */
using System;
using System.Collections.Generic;
using com.spring.paohuzi;
using com.spring.paohuzi.domain;
using com.spring.paohuzi.socket;
using ALMETRA.Operations;
using com.spring.paodekuai.card;

namespace com.spring.paohuzi.domain
{
    public class PlayerData : DataBase
    {
        public int UserId;
        public string NickName;
        public string AvatarUrl = string.Empty;
        private byte _sex = 1; // 性别    0：女    1：男
        private byte _avatar;         //头像
        public string Area;
        public byte Status;
        public int Grade;       // 等级
        public long Exp;         // 经验 
        public long Gold;         // 金币/银币
        public byte VIP;        // VIP等级
        public int Win;
        public int Lost;
        public long Diamond;     // 钻石
        public string Amount;    // 人民币
        public long Time;        // 到期时间 (秒)
        public int Count;       // 居民身份证数
        public int Coupon;
        public int Score;
        public int UIAvatar;
        public int index;
        public int Charm;        // 魅力值
        public int Prestige;    // 威望
        public string agentCode = string.Empty;         // 推广码
        public string RoomId;           // 房间号
        public int CurrentAvatar;
        public int seat;
        public int language;            // 提示语言
        public int stageId;             // 当前场次
        public string ip;
        public bool isReady;
        public bool isInRoomd;

        public bool isPass;
        public int myPlayCardType;
        public int myPlayCardNumber;
        public int myPlayCardCount;  //该牌数量
        public List<Card> cardList = new List<Card>();
        public List<Card> playCardList = new List<Card>();
        public List<Card> cardPond = new List<Card>();
        public bool isBomb = false;
        public bool isAlone = false;
        public bool isPlay = false;
        public string myCode = string.Empty;

        public byte Sex{
            get { return _sex; }
            set 
            {
                // The setter inverts the incoming code: 1 is stored as 0 and any other value as 1.
                // Writing Sex = 1 therefore reads back 0.
                if (value == 1)
                {
                    _sex = 0;
                }
                else
                {
                    _sex = 1;
                }
            }
        }

        public byte Avatar
        {
            set
            {
                _avatar = value;
            }
            get
            {
                return _avatar;
            }
        }

        /// <summary>
        /// Returns the same backing byte as Avatar, with no setter.
        /// </summary>
        public byte realAvatar
        {
            get
            {
                return _avatar;
            }
        }

        public PlayerData()
        {

        }

        /// <summary>
        /// Sets isPass and isBomb to true, both play-card markers to -1 and the count to 1, and
        /// empties all three card lists. Profile fields are left as they are.
        /// </summary>
        public void Init ()
        {
            isPlay = false;
            isPass = true;
            isAlone = false;
            isBomb = true;
            myPlayCardType = -1;
            myPlayCardNumber = -1;
            myPlayCardCount = 1;
            playCardList.Clear();
            cardList.Clear();
            cardPond.Clear();
        }

        public void parse(PhotonData pd)
        {
            if (pd.has(ParameterCode.ActorNr))
            {
                UserId = pd.getInt(ParameterCode.ActorNr); // 玩家ID
            }

            if (pd.has(ParameterCode.Ip))
            {
                ip =  pd.getString(ParameterCode.Ip);
            }

            if (pd.has(ParameterCode.NickName))
            {
                NickName = pd.getString(ParameterCode.NickName); 
            }

            if (pd.has(ParameterCode.Sex))
            {
                // Goes through the Sex setter, so the inversion applies to the server value.
                Sex = pd.getByte(ParameterCode.Sex);
            }

            if (pd.has(ParameterCode.Avatar))
            {
                // The Avatar key fills the string AvatarUrl, not the byte Avatar property.
                AvatarUrl = pd.getString(ParameterCode.Avatar); // 头像
            }

            if (pd.has(ParameterCode.Area))
            {
                Area = pd.getString(ParameterCode.Area);
            }

            if (pd.has(ParameterCode.Grade))
            {
                Grade =  pd.getInt(ParameterCode.Grade);   // 等级
            }

            if (pd.has(ParameterCode.Exp))
            {
                Exp =  pd.getLong(ParameterCode.Exp);       // 经验 
            }

            if(pd.has(ParameterCode.Money))
            {
                // The Money key feeds Gold.
                Gold = pd.getLong(ParameterCode.Money);         // 金币/银币
            }

            if (pd.has(ParameterCode.Vip))
            {
                VIP = pd.getByte(ParameterCode.Vip);        // VIP等级
            }

            if (pd.has(ParameterCode.Win))
            {
                Win = pd.getInt(ParameterCode.Win); 
            }

            if (pd.has(ParameterCode.Fail))
            {
                // The Fail key feeds Lost.
                Lost = pd.getInt(ParameterCode.Fail);
            }

            if (pd.has(ParameterCode.Diamond))
            {
                Diamond =  pd.getLong(ParameterCode.Diamond);     // 钻石
            }

            if (pd.has(ParameterCode.Amount))
            {
                Amount = pd.getString(ParameterCode.Amount);    // 人民币
            }

            if (pd.has(ParameterCode.Time))
            {
                Time =  pd.getLong(ParameterCode.Time);        // 到期时间 (秒)
            }

            if (pd.has(ParameterCode.Count))
            {
                Count =  pd.getInt(ParameterCode.Count);       // 居民身份证数
            }

            if (pd.has(ParameterCode.Coupon))
            {
                Coupon =  pd.getInt(ParameterCode.Coupon);     // 奖券
            }
            if (pd.has(ParameterCode.Count3))
            {
                // The Count3 key carries the hint language.
                language =  pd.getInt(ParameterCode.Count3);    // 提示语言
            }

            // Reset before the check, so a message without this key marks the player not ready
            // instead of keeping the old value.
            isReady = false;
            if (pd.has(ParameterCode.Count5))
            {
                isReady =  pd.getBool(ParameterCode.Count5);   // 是否准备
            }

            RoomId = string.Empty;
            // GameId, the room id's key, is 134, the same as Time's above.
            if (pd.has(ParameterCode.GameId))
            {
                RoomId =  pd.getString(ParameterCode.GameId);       // 房间号
            }

            if (pd.has(ParameterCode.Code))
            {
                agentCode = pd.getString(ParameterCode.Code);
            }

            // Defaults to true when the IsOnline key is absent.
            isInRoomd = true;
            if (pd.has(ParameterCode.IsOnline))
            {
                isInRoomd =  pd.getBool(ParameterCode.IsOnline);
            }

            if (pd.has(ParameterCode.Count4))
            {
                stageId =  pd.getInt(ParameterCode.Count4);    // 当前场次
            }

            if (pd.has(ParameterCode.ItemId4))
            {
                // myCode comes from ItemId4 and is kept apart from agentCode, which comes from
                // Code.
                myCode =  pd.getString(ParameterCode.ItemId4);       // 我的推广码
            }

            // Listeners are notified only after every field is written, so they see the whole
            // update at once.
            broadcast();
        }
    }
}
