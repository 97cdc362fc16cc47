namespace ALMETRA.Operations
{
    /// <summary>
    /// Quest keys are bytes with explicit values 0 to 10 and no gaps, so each field keeps its
    /// number regardless of order; a new key can take 11.
    /// </summary>
    public enum QuestCode : byte
    {

        /// <summary>
        /// 任务编号
        /// </summary>
        QuestId = 0,

        /// <summary>
        /// 任务类型。
        /// </summary>
        QuestType = 1,
        /// <summary>
        /// 任务描述。
        /// </summary>
        Datail = 2,
        /// <summary>
        /// 任务奖励金币。
        /// </summary>
        RewardGold = 3,
        /// <summary>
        /// 任务奖励钻石
        /// </summary>
        RewardDiamond = 4,
        /// <summary>
        /// 任务标题如果是有几个查找的地方.
        /// </summary>
        Para1 = 5,
        /// <summary>
        /// 任务标题如果是有几个查找的地方
        /// </summary>
        Para2 = 6,
        /// <summary>
        /// 累计玩的游戏次数
        /// </summary>
        QuestValue = 7,
        /// <summary>
        /// 是否完成
        /// </summary>
        IsComplete = 8,
        /// <summary>
        /// 是否已领取
        /// </summary>
        IsReward = 9,

        /// <summary>
        /// 奖励参赛劵
        /// </summary>
        RewardCoupon = 10,
    }
}
