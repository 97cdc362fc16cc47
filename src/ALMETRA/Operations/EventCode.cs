namespace ALMETRA.Operations
{
    /// <summary>
    /// Event codes are bytes (0 to 255) and must agree with the numbers the server sends. NoCodeSet
    /// at 0 is marked invalid, which also makes default(EventCode) that invalid value. The values
    /// used are 1 to 6, 12 to 16, 18 to 43 and 100 to 105, the last block being for friend rooms; 7
    /// to 11 and 17 are free. Names shared with OperationCode carry different values: UseAIStatus
    /// is 27 here and 45 there, and CloseShareRoom is 102 here and 103 there.
    /// </summary>
    public enum EventCode : byte
    {
        /// <summary>
        /// 不正常，请勿使用。此事件码为无效值。
        /// </summary>
        NoCodeSet = 0,
        
        /// <summary>
        /// 加入游戏房间。
        /// </summary>
        Join = 1,

        /// <summary>
        /// 离开游戏房间。
        /// </summary>
        Leave = 2,

        /// <summary>
        /// 游戏房间属性改变。
        /// </summary>
        PropertiesChanged = 3,

        /// <summary>
        /// 游戏列表。
        /// </summary>
        GameList = 4,

        /// <summary>
        /// 游戏列表更新。
        /// </summary>
        GameListUpdate = 5,

        /// <summary>
        /// 掉线。
        /// </summary>
        Disconnect = 6,

        /// <summary>
        /// 出牌事件码。
        /// </summary>
        OutCard = 12,

        /// <summary>
        /// 跳过事件码。
        /// </summary>
        Pass = 13,

        /// <summary>
        /// 发牌事件码。
        /// </summary>
        Deal = 14,

        /// <summary>
        /// 结算事件码。
        /// </summary>
        GameOver = 15,

        /// <summary>
        /// 炸弹加倍事件码。
        /// </summary>
        SenBombMoney = 16,

        /// <summary>
        /// 服务器玩家返回信息。
        /// </summary>
        Response = 18,

        /// <summary>
        /// 服务端消息。
        /// </summary>
        Message = 19,

        /// <summary>
        /// 全部游戏数据事件码。
        /// </summary>
        GameAllInfoEvent = 20,

        /// <summary>
        /// 任务状态改变。
        /// </summary>
        QuestChanged = 21,

        /// <summary>
        /// 聊天。
        /// </summary>
        Chat = 22,


        /// <summary>
        /// 赛事的最后结果
        /// </summary>
        MatchOver = 23,

        

        
        /// <summary>
        ///  某一盘结束信息
        /// </summary>
        GameOverScore = 24,


        /// <summary>
        ///  禁用玩家
        /// </summary>
        UserBan = 25,
        
        /// <summary>
        ///  获取游戏列表
        /// </summary>
        GetGameList = 26,

        /// <summary>
        ///  开启AI
        /// </summary>
        UseAIStatus = 27,

        /// <summary>
        ///  获取公告
        /// </summary>
        GetNotices = 28,

        /// <summary>
        ///  报名
        /// </summary>
        Signup = 29,

        /// <summary>
        ///  退赛
        /// </summary>
        BowOut = 30,

        /// <summary>
        ///  赛事信息
        /// </summary>
        MatchInfo = 31,

        /// <summary>
        ///  淘汰通知
        /// </summary>
        Eliminate = 32,

        /// <summary>
        /// 晋级失败
        /// </summary>
        GroupFial = 33,
        
        /// <summary>
        /// 排名提升
        /// </summary>
        RankChange = 34,

        /// <summary>
        /// 重新进入比赛场
        /// </summary>
        ReconnectionMatch = 35,
        /// <summary>
        /// 表示由于被淘汰,玩家的rank值减少
        /// </summary>
        RiseInRank=36,
        /// <summary>
        /// 通知玩家由于主动退赛造成的名次下跌和比赛结束。
        /// </summary>
        MatchOverByBowOut = 37,
        /// <summary>
        /// 比赛被取消！
        /// </summary>
        MatchCancel = 38,
        /// <summary>
        /// 比赛被行商惩罚
        /// </summary>
        PunishTime = 39,
        /// <summary>
        /// 获取紫钻赛赛事信息
        /// </summary>
        MatchInfoForDiamon = 40,
        /// <summary>
        /// 已连接的用户列表
        /// </summary>
        UserList = 41,

        /// <summary>
        /// NoticeList。
        /// </summary>
        NoticeList = 42,

        /// <summary>
        /// 互动表情
        /// </summary>
        InteractGlamour = 43,

        // 好友房间。
        /// <summary>
        /// 好友房间玩家申请离开。
        /// </summary>
        ApplyCloseRoome = 100,

        /// <summary>
        /// 好友房间玩家已准备。
        /// </summary>
        ReadyShareRoom = 101,

        /// <summary>
        /// 好友房间关闭。
        /// </summary>
        CloseShareRoom = 102,

        /// <summary>
        /// 好友房间状态改变。
        /// </summary>
        ShareRoomChanged = 103,

        /// <summary>
        /// 好友房间返款。
        /// </summary>
        RefundShareRoom = 104,

        /// <summary>
        /// 好友房间位置改变。
        /// </summary>
        CustomStatus = 105,
    }
}
