using System;

namespace ALMETRA.Operations
{
    /// <summary>
    /// Parameter keys are bytes (0 to 255) and must agree with the server's keys. Most values are
    /// explicit, but runs of unnumbered members count up from the last explicit one. Ranking to
    /// week take 89 to 94 after MatchOverInfo at 88, and GameList to IsUseAI take 97 to 101 after
    /// AddVipExp at 96. Content is declared after them but fills 95. The unused values are 0 and 163
    /// to 199, and Start at 200 opens the block noted for friend rooms.
    /// </summary>
    public enum ParameterCode : byte
    {
        /// <summary>
        /// 玩家返回信息达标数量,当选择2时,两个
        /// </summary>
        ModelCount = 1,

        /// <summary>
        /// 当前回合玩家序号
        /// </summary>
        ActiveNr = 2,

        /// <summary>
        /// 玩家拿到的手牌
        /// </summary>
        Card = 3,

        /// <summary>
        /// 牌面
        /// </summary>
        Face = 4,
        /// <summary>
        /// 卡牌花色
        /// </summary>
        Suit = 5,

        /// <summary>
        /// 回合计时
        /// </summary>
        TrunRemainTime = 6,

        /// <summary>
        /// 卡牌模型
        /// </summary>
        Model = 7,

        /// <summary>
        /// 卡牌面值字符串{CA,SA,SQ,CQ}
        /// </summary>
        CardCodes = 8,

        /// <summary>
        /// 发牌顺序
        /// </summary>
        Index = 9,

        /// <summary>
        /// 出牌玩家编号
        /// </summary>
        OutCardActorNr = 10,

        /// <summary>
        /// 本次出牌牌面字符串
        /// </summary>
        OutCardCodes = 11,

        /// <summary>
        /// 胜利玩家编号
        /// </summary>
        WinActorNr = 12,

        /// <summary>
        /// 跳过出牌玩家编号
        /// </summary>
        PassActorNr = 13,

        /// <summary>
        /// 包含0号出牌者的清单
        /// </summary>
        SeatPlace = 14,

        /// <summary>
        /// 整桌牌面信息
        /// </summary>
        CardData = 15,

        /// <summary>
        /// 轮到玩家编号号
        /// </summary>
        TrunActorNr = 16,

        /// <summary>
        /// 玩家座位方阵列表。
        /// </summary>
        SeatLocation = 17,

        /// <summary>
        /// 游戏服务器状态编码。
        /// 1:未开始，2,发牌,3:走牌阶段
        /// </summary>
        Status = 18,

        /// <summary>
        /// 其他玩家的路序号。
        /// </summary>
        Type = 19,

        /// <summary>
        /// 玩家还剩余的牌
        /// </summary>
        SurplusCardCount = 20,

        /// <summary>
        /// 牌面值
        /// </summary>
        FaceSize = 21,
        /// <summary>
        /// 物品编号。
        /// </summary>
        ItemId = 22,

        /// <summary>
        /// 账户。
        /// </summary>
        UserName = 23,

        /// <summary>
        /// 密码。
        /// </summary>
        Password = 24,

        /// <summary>
        /// 性别。
        /// </summary>
        Sex = 25,

        /// <summary>
        /// 电子邮箱。
        /// </summary>
        Email = 26,

        /// <summary>
        /// 电话。
        /// </summary>
        Phone = 27,

        /// <summary>
        /// 昵称。
        /// </summary>
        NickName = 28,

        /// <summary>
        /// 等级。
        /// </summary>
        Grade = 29,

        /// <summary>
        /// 经验。
        /// </summary>
        Exp = 30,

        /// <summary>
        /// 比赛得分。
        /// </summary>
        Score = 31,

        /// <summary>
        /// 金钱。
        /// </summary>
        Money = 32,

        /// <summary>
        /// 第三方登陆。
        /// </summary>
        OpenId = 33,

        /// <summary>
        /// 第三方登陆。
        /// </summary>
        OpenKey = 34,

        /// <summary>
        /// 头像。
        /// </summary>
        Avatar = 35,

        /// <summary>
        /// Area has no summary; its key 36 sits between Avatar at 35 and Win at 37.
        /// </summary>
        Area = 36,
        /// <summary>
        /// 赢盘数。
        /// </summary>
        Win = 37,

        /// <summary>
        /// 输盘数。
        /// </summary>
        Fail = 38,

        /// <summary>
        /// 手机码
        /// </summary>
        IMEI = 39,

        /// <summary>
        /// 任务或者物品的名称
        /// </summary>
        Name = 40,

        /// <summary>
        /// 版本。
        /// </summary>
        Ver = 41,

        /// <summary>
        /// 领取奖励方式。
        /// </summary>
        Reward = 42,

        /// <summary>
        /// 玩家位置列表
        /// </summary>
        ActorLocationList = 43,

        /// <summary>
        /// 是否游玩。
        /// </summary>
        IsPlay = 44,

        /// <summary>
        /// 文本。
        /// </summary>
        Text = 45,

        /// <summary>
        /// 计数。
        /// </summary>
        Count = 46,

        /// <summary>
        /// 计数2。
        /// </summary>
        Count2 = 47,

        /// <summary>
        /// 计数3。
        /// </summary>
        Count3 = 48,

        /// <summary>
        /// 计数。
        /// </summary>
        Count4 = 49,

        /// <summary>
        /// 房间属性
        /// </summary>
        RoomProperties = 50,

        /// <summary>
        /// 增加飘啊飘的数值,有多少就加了多少钱,自动会通知所有对应的玩家属性
        /// </summary>
        AddMoney = 51,
        /// <summary>
        /// 这个字段是用于游戏结束的分数,同时增加玩家经验属性.通过这里具体数值与属性的获取得到新的经验value
        /// </summary>
        AddExp = 52,
        /// <summary>
        /// 花色统计 { 黑桃: 4 , 红桃: 6 , 梅花: 8 , 方片: 10 }
        /// </summary>
        GameOverInfo = 53,
        /// <summary>
        /// 游戏结束后额外奖励金币
        /// </summary>
        BomMoneyInfo = 54,
        /// <summary>
        /// 建房选项:每人发牌数
        /// </summary>
        cardListIndrawCount = 55,
        /// <summary>
        /// 建房选项:首出牌(-1为不指定)
        /// </summary>
        StartCard = 56,
        /// <summary>
        /// 建房选项:炸弹计分
        /// </summary>
        Killcardcount = 57,
        /// <summary>
        /// 建房选项:保底分
        /// </summary>
        hasBaodiScore = 58,
        /// <summary>
        /// 是否报单(1是)
        /// </summary>
        IsAlone = 59,

        /// <summary>
        /// 唯一编号
        /// </summary>
        UniqueId = 60,

        /// <summary>
        /// Vip
        /// </summary>
        Vip = 61,

        /// <summary>
        /// 数量
        /// </summary>
        Amount = 62,

        /// <summary>
        /// 生成时间
        /// </summary>
        ChargeTime = 63,

        /// <summary>
        /// Vip属性dic集合
        /// </summary>
        VipProperties = 64,

        /// <summary>
        /// 价格。
        /// </summary>
        Price = 65,

        /// <summary>
        /// 描述。
        /// </summary>
        Description = 66,

        /// <summary>
        /// id号,排序用
        /// </summary>
        SortId = 67,
        /// <summary>
        /// 显示/可买
        /// </summary>
        Valid = 68,
        /// <summary>
        /// 产品属性dic集合
        /// </summary>
        ProductProperties = 69,
        /// <summary>
        /// 物品属性dic集合
        /// </summary>
        ItemProperties = 70,

        /// <summary>
        /// 商店属性dic集合
        /// </summary>
        ShopProperties = 71,

        /// <summary>
        /// 用户物品列表dic集合
        /// </summary>
        UserItemProperties = 72,
        /// <summary>
        /// 最新
        /// </summary>
        IsNew = 73,

        /// <summary>
        /// 热点
        /// </summary>
        IsHot = 74,

        /// <summary>
        /// 折扣
        /// </summary>
        Discount = 75,

        /// <summary>
        /// 产品ID
        /// </summary>
        ProductId = 76,
       
        /// <summary>
        /// 商品Id
        /// </summary>
        ShopId = 77,

        /// <summary>
        /// 添加时间
        /// </summary>
        AddTime = 78,
       
        /// <summary>
        /// 最大数量
        /// </summary>
        MaxCount = 79,

        /// <summary>
        /// 颜色字符串{"#FFFFFF","#CCCCCC"}
        /// </summary>
        Color = 80,

        /// <summary>
        /// 抢玩家编号
        /// </summary>
        OpCode = 81,
        /// <summary>
        /// 结束类型
        /// </summary>
        OverType = 82,
        //赢输状态
        WinFailStatus = 83,
       
        /// <summary>
        /// 任务标题
        /// </summary>
        Title =84,
       
        /// <summary>
        /// 任务ID
        /// </summary>
        QuestId =85,
       
        /// <summary>
        /// 得到的紫钻数量
        /// </summary>
        BomMoney =86,

        /// <summary>
        /// 微笑
        /// </summary>
        Smile = 87,

        /// <summary>
        /// MatchOver时的信息,主要是有剩余牌
        /// </summary>
        MatchOverInfo =88,

        /// <summary>
        /// 排名.如果为0则奖励未领取,多场比赛使用数组
        /// </summary>
        ranking,

        /// <summary>
        /// 添加的充值
        /// </summary>
        AddDiamond,

        /// <summary>
        /// 总共拥有的充值
        /// </summary>
        Diamond,

        /// <summary>
        /// 比赛开始时间
        /// </summary>
        StartTime,


        /// <summary>
        /// 间隔
        /// </summary>
        interval,

        /// <summary>
        /// 周
        /// </summary>
        week,

        /// <summary>
        /// 每增长的VIP经验
        /// </summary>
        AddVipExp = 96,
        /// <summary>
        /// 比赛场编号数组
        /// </summary>
        GameList,

        /// <summary>
        /// 支付Id
        /// </summary>
        PayId,
        /// <summary>
        /// 支付名称
        /// </summary>
        PayName,
        /// <summary>
        /// 充值订单号
        /// </summary>
        OrderId,
        /// <summary>
        /// AI状态
        /// </summary>
        IsUseAI,
       

        /// <summary>
        /// 公告标题
        /// </summary>
        content = 95,


        /// <summary>
        /// 已经报名的人数
        /// </summary>
        AlreadySingUpCount = 102,

        /// <summary>
        /// 晋级需要的人数
        /// </summary>
        NeedSingUpCount = 103,

        /// <summary>
        /// 当前比赛轮数
        /// </summary>
        RoundCount = 104,

        /// <summary>
        /// 当前玩家的状态(状态有0(淘汰,等待其他玩家赛完，用MatchStatus()这次表示0)，1(报名未开赛),2(等待晋级),3(胜利))
        /// </summary>
        MatchStatus = 105,
        /// <summary>
        /// 淘汰原因
        /// </summary>
        EliminateCause = 106,

        /// <summary>
        /// 赛程状态   0:报名,开始,比赛结束{初赛结束/决赛开始/决赛结束}
        /// </summary>
        M_Schedule_Status = 107,
        /// <summary>
        /// 0为还没进行初赛,1表示初赛已经进行结束
        /// </summary>
        PreliminaryIsOver=108,
        /// <summary>
        /// 1表示人数太少,2:对方现在不在线，3：对方退赛了
        /// </summary>
        CancelCause=109,
        /// <summary>
        /// 当前玩家是否报名了比赛
        /// </summary>
        IsSignupMatch=110,
        /// <summary>
        /// 当前玩家进行的比赛场数量
        /// </summary>
        PlayNun = 111,
        /// <summary>
        /// 查看比赛信息的时间
        /// </summary>
        Date=112,
        /// <summary>
        /// 玩家的最小的rank(对应个人赛事)
        /// </summary>
        MinRank=113,
        /// <summary>
        /// 玩家的最大的rank(对应个人赛事)
        /// </summary>
        MaxRank=114,
        /// <summary>
        /// 玩家的最小的记分(对应个人赛事)
        /// </summary>
        MinScore=115,
        /// <summary>
        /// 玩家的最大的记分(对应个人赛事)
        /// </summary>
        MaxScore=116,
        /// <summary>
        /// 封装好了的奖励列表
        /// </summary>
        MatchRewardList = 117,
        /// <summary>
        /// 描述
        /// </summary>
        Describe=118,
        /// <summary>
        /// 赛事王封存
        /// </summary>
        ChampionCountKing=119,
        /// <summary>
        /// 赛事王封存
        /// </summary>
        ConsecutiveCountKing = 120,
        /// <summary>
        /// 赛事王封存
        /// </summary>
        LastChampionKing = 121,
        /// <summary>
        /// 赛程编号
        /// </summary>
        ScheduleId=122,
        /// <summary>
        /// 分赛场轮数
        /// </summary>
        SubRoundCount=123,
        /// <summary>
        /// 比赛报名方式(1：金币，2：参赛券，3：紫钻)
        /// </summary>
        SignupType = 124,
        /// <summary>
        /// 折扣券数量
        /// </summary>
        Coupon = 125,
        /// <summary>
        ///错误码的范围 
        /// </summary>
        Type2 = 126,
        /// <summary>
        /// 增加的折扣券
        /// </summary>
        AddCoupon =127,
        /// <summary>
        /// 是否结束了
        /// </summary>
        IsMatchOver =128,
        /// <summary>
        /// 是否可以报名
        /// </summary>
        IsCanSignup=129,
        /// <summary>
        /// 隔天是否结束了
        /// </summary>
        IsOver = 130,
        /// <summary>
        /// Count5 has no number of its own and is 131, one past IsOver. IsGM and IsOnline follow as
        /// 132 and 133. Adding a member to this run would push IsOnline onto 134, which Time
        /// already uses.
        /// </summary>
        Count5,
        /// <summary>
        /// 是否GM
        /// </summary>
        IsGM,
        /// <summary>
        /// 是否在线
        /// </summary>
        IsOnline,
        /// <summary>
        ///   时间
        /// </summary>
        Time = 134,
         /// <summary>
        ///   获取房间号
        /// </summary>
        GameId = 134,
        /// <summary>
        /// ActorNr is pinned at 135. Every member from here through Ip is numbered by position, 136
        /// to 157, ending one below ItemId2 at 158. Adding a member in between makes Ip collide
        /// with ItemId2, and removing or reordering one shifts every later key.
        /// </summary>
        ActorNr = 135,
        TargetActorNr,
        Actors,
        /// <summary>
        /// Properties is key 138; Broadcast, ActorProperties and GameProperties below it are 139,
        /// 140 and 141.
        /// </summary>
        Properties,
        Broadcast,
        ActorProperties,
        GameProperties,

        /// <summary>
        ///   当设置属性时,决定这些属性时要持久化到数据库中。
        /// </summary>
        Cache,
        /// <summary>
        /// ReceiverGroup is 143, with Data at 144 and Code at 145, counted on from Cache at 142.
        /// </summary>
        ReceiverGroup,
        Data,
        Code,
        Flush,
        /// <summary>
        /// LobbyId is 147 and DeleteCacheOnLeave is 148; the group keys that follow are 149 to 151.
        /// </summary>
        LobbyId,
        DeleteCacheOnLeave,
        Group,
        GroupsForRemove,
        GroupsForAdd,
        /// <summary>
        /// DeviceToken is 152, and NewTime below it is 153.
        /// </summary>
        DeviceToken,

        /// <summary>
        /// 新时间
        /// </summary>
        NewTime,

        /// <summary>
        /// Platform is 154; NewUserName, NewPassword and Ip follow as 155, 156 and 157.
        /// </summary>
        Platform,

        /// <summary>
        /// 当改变用户名或密码
        /// </summary>
        NewUserName,

        /// <summary>
        /// 当改变用户名或密码
        /// </summary>
        NewPassword,

        /// <summary>
        /// 登录ip
        /// </summary>
        Ip,

        /// <summary>
        /// 物品编号。
        /// </summary>
        ItemId2 = 158,

        /// <summary>
        /// 物品编号。
        /// </summary>
        ItemId3 = 159,

        /// <summary>
        /// 物品编号。
        /// </summary>
        ItemId4 = 160,
        /// <summary>
        /// 心跳序号
        /// </summary>
        ActLength = 161,
        /// <summary>
        /// 数据2(支付串)
        /// </summary>
        Data2 = 162,
        // ~ 200 好友房间。
        /// <summary>
        /// 游戏时间。
        /// </summary>
        Start = 200,

    }
}
