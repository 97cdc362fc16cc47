/*
 * A task record parsed from a Hashtable with byte keys, followed by a broadcast. Keys that are
 * absent leave the fields unchanged.
 */
using com.spring.paohuzi.socket;
using ALMETRA.Operations;
using System.Collections;

namespace com.spring.paohuzi.domain
{
    /// <summary>
    /// 任务数据
    /// </summary>
    public class TaskData : DataBase
    {
        public int id;
        public string detail;
        public int rewardGold;
        public int rewardDiamond;
        public int rewardTicket;
        public int type;
        public int para1;
        public int questValue;

        public bool isReward;  // 是否已领取奖励
        public bool isComplete;  // 是否已完成任务

        
        public TaskData()
        {

        }

       // 任务ID
       // 任务类型(1.日常任务， 2.成就任务)
       // 任务描述
       // 奖励金币
       // 奖励钻石
       // 附带条件
       // 任务完成值
       // 是否已领取奖励
       // 是否已完成任务

        public void parse(System.Collections.Hashtable pd)
        {
            if (pd.ContainsKey((byte)0)) { 
                id = (int)pd[(byte)0];
            }

            if (pd.ContainsKey((byte)1))
            {
                type = (int)pd[(byte)1];
            }

            if (pd.ContainsKey((byte)2))
            {
                detail = (string)pd[(byte)2];
            }

            if (pd.ContainsKey((byte)3))
            {
                rewardGold = (int)pd[(byte)3];
            }
            if (pd.ContainsKey((byte)4))
            {
                rewardDiamond = (int)pd[(byte)4];
            }

            if (pd.ContainsKey((byte)10))
            {
                // Key 10 carries the ticket reward, outside the 0–9 run used by the other fields.
                rewardTicket = (int)pd[(byte)10];
            }

            if (pd.ContainsKey((byte)5))
            {
                // Key 5 holds an int array, and only its first element is kept. An empty array
                // throws.
                int[] para = (int[])pd[(byte)5];
                para1 = para[0];
            }

            if (pd.ContainsKey((byte)7))
            {
                 int[] questV = (int[])pd[(byte)7];
                 questValue = questV[0];
                 // A negative first value is clamped, so -3 becomes 0.
                 if (questValue < 0)
                 {
                     questValue = 0;
                 }
            }

            if (pd.ContainsKey((byte)8))
            {
                isComplete = (bool)pd[(byte)8];
            }

            if (pd.ContainsKey((byte)9))
            {
                isReward = (bool)pd[(byte)9];
            }

            // Listeners run after all present fields are copied.
            broadcast();
        }
    }
}
