/*
 * A player's entry in shared game records. Two parsers read positional byte keys from a Hashtable,
 * and the same key number means different fields in each.
 */
using com.spring.paohuzi.socket;
using ALMETRA.Operations;
using System.Collections;

namespace com.spring.paohuzi.domain
{
    /// <summary>
    /// 战绩分享玩家数据
    /// </summary>
    public class SharePlayerData : DataBase
    {
        public int roomdId;
        public int userId;
        public string nickName;
        public string timeStr;
        public int maxScore;
        public int maxPoint;
        public int win;
        public int draw;
        public int total;
        public int totalScore;
        public int curScore;
        public int isWin;
        public int bomb;
        public int spring;
        public int seqId;
        public int round;
        public int gamePoint;
        public int rewardGold;
        public int rewardCoupon;

        public SharePlayerData()
        {

        }
        /// <summary>
        /// Every key from 0 to 14 must be present. A missing key gives null, and unboxing null to
        /// int throws.
        /// </summary>
        public void getShareLog(System.Collections.Hashtable ht)
        {
            roomdId = (int)ht[(byte)0];
            userId = (int)ht[(byte)1];
            nickName = (string)ht[(byte)2];
            timeStr = (string)ht[(byte)3];
            maxScore = (int)ht[(byte)4];
            maxPoint = (int)ht[(byte)5];
            win = (int)ht[(byte)6];
            total = (int)ht[(byte)7];
            totalScore = (int)ht[(byte)8];
            seqId = (int)ht[(byte)9];

            draw = (int)ht[(byte)10];
            rewardGold = (int)ht[(byte)11];
            rewardCoupon = (int)ht[(byte)12];
            bomb = (int)ht[(byte)13];
            spring = (int)ht[(byte)14];
        }

        /// <summary>
        /// Keys mean different things here: key 4 is curScore rather than maxScore, and key 9 is
        /// bomb rather than seqId.
        /// </summary>
        public void getShareLogDetail(System.Collections.Hashtable ht)
        {
            roomdId = (int)ht[(byte)0];
            userId = (int)ht[(byte)1];
            nickName = (string)ht[(byte)2];
            timeStr = (string)ht[(byte)3];
            curScore = (int)ht[(byte)4];
            totalScore = (int)ht[(byte)5];
            // These two values must arrive as bytes. They are unboxed as byte and then widened to
            // int, so a boxed int here would throw.
            isWin = (byte)ht[(byte)6];
            round = (byte)ht[(byte)7];
            gamePoint = (int)ht[(byte)8];
            bomb = (int)ht[(byte)9];
            spring = (int)ht[(byte)10];
        }
    }
}
