/*
 * Room summary for shared records. Players are kept in splDict and nested room entries in
 * roomdDataDict, both keyed by int, and cardCount starts at 16.
 */
using System.Collections.Generic;

namespace com.spring.paohuzi.domain
{
    /// <summary>
    /// 房间信息
    /// </summary>
    public class ShareRoomdData
    {
        public int roomdId;
        public int seqId;
        public string timeStr;
        public int round;
        public int totalCount;
        public int onLineCount;
        public int overTime;
        public bool isBombPlus;
        public int cardCount = 16; 

        public Dictionary<int, SharePlayerData> splDict = new Dictionary<int, SharePlayerData>();
        public Dictionary<int, ShareRoomdData> roomdDataDict = new Dictionary<int, ShareRoomdData>();
        public ShareRoomdData()
        {

        }
        
    }
}
