namespace ALMETRA.Operations
{
    /// <summary>
    /// Return codes are signed 16-bit values, used from -3 to 89 with no gap between 0 and 89. The
    /// numbering differs from ErrorCode even where names match: Fail is 55 here and 81 there,
    /// NoSignup is 80 here and 69 there, and LeaveRooming is 89 here and 93 there. A number taken
    /// from one enum therefore names a different member in the other. Codes 60 to 79, from
    /// CardNotExist to DrawCountZero, exist only in this enum. OperationDenied and Ok have no
    /// Description attribute, so reflection finds no text for them.
    /// </summary>
    public enum ReturnCode : short
    {
        /// <summary>
        /// -1: 发生未知错误值。
        /// </summary>
        [System.ComponentModel.Description("发生未知错误")]
        UnknownError = -1,
        /// <summary>
        /// -3: 操作被拒绝方法。此方法在此应用程序类型上不可用。
        /// </summary>
        OperationDenied = -3,

        /// <summary>
        /// -2: 致命的内部堆栈错误。
        /// </summary>
        [System.ComponentModel.Description("致命的错误")]
        Fatal = -2,

        /// <summary>
        /// -1: 无效的操作码。
        /// </summary>
        [System.ComponentModel.Description("无效的操作码")]
        InvalidOperationCode = -1,

        /// <summary>
        /// 0: 表示无错误发生。
        /// </summary>
        Ok = 0,

        /// <summary>
        /// 1: 操作已禁用。
        /// </summary>
        [System.ComponentModel.Description("操作已禁用")]
        OperationDisabled = 1,

        /// <summary>
        /// 2: 非法EvCode值。
        /// </summary>
        [System.ComponentModel.Description("非法EvCode")]
        Invalid_EvCode = 2,

        /// <summary>
        /// 无效的操作参数。
        /// </summary>
        [System.ComponentModel.Description("无效的操作参数")]
        InvalidOperationParameter = 3,

        /// <summary>
        /// 超时错误。
        /// </summary>
        [System.ComponentModel.Description("超时")]
        TimeOut = 4,

        /// <summary>
        /// 无效的游戏编号。
        /// </summary>
        [System.ComponentModel.Description("无效的游戏编号")]
        InvalidGameId = 5,

        /// <summary>
        /// 用户名已存在。
        /// </summary>
        [System.ComponentModel.Description("用户名已存在")]
        DuplicateUserName = 6,

        /// <summary>
        /// 电子邮件地址已存在。
        /// </summary>
        [System.ComponentModel.Description("已存在与该电子邮件地址对应的用户名")]
        DuplicateEmail = 7,

        /// <summary>
        /// 无效的密码。
        /// </summary>
        [System.ComponentModel.Description("提供的密码无效")]
        InvalidPassword = 8,

        /// <summary>
        /// 无效的电子邮件地址。
        /// </summary>
        [System.ComponentModel.Description("提供的电子邮件地址无效")]
        InvalidEmail = 9,

        /// <summary>
        /// 无效的密码取回答案。
        /// </summary>
        [System.ComponentModel.Description("提供的密码取回答案无效")]
        InvalidAnswer = 10,

        /// <summary>
        /// 无效的任务编号。
        /// </summary>
        [System.ComponentModel.Description("提供的任务编号无效")]
        InvalidQuestion = 11,

        /// <summary>
        /// 无效的用户名。
        /// </summary>
        [System.ComponentModel.Description("提供的用户名无效")]
        InvalidUserName = 12,

        /// <summary>
        /// 身份验证提供程序错误。
        /// </summary>
        [System.ComponentModel.Description("身份验证提供程序返回了错误")]
        ProviderError = 13,

        /// <summary>
        /// 已取消用户创建请求。
        /// </summary>
        [System.ComponentModel.Description("已取消用户创建请求")]
        UserRejected = 14,

        /// <summary>
        /// 无效的昵称。
        /// </summary>
        [System.ComponentModel.Description("提供的昵称无效")]
        InvalidNickName = 15,

        /// <summary>
        /// 已应用。
        /// </summary>
        [System.ComponentModel.Description("已应用")]
        Applied = 16,

        /// <summary>
        /// 未应用。
        /// </summary>
        [System.ComponentModel.Description("未应用")]
        UnApply = 17,

        /// <summary>
        /// 奖励已领取。
        /// </summary>
        [System.ComponentModel.Description("奖励已领取")]
        DuplicateReward = 18,

        /// <summary>
        /// 无效的校验码。
        /// </summary>
        [System.ComponentModel.Description("提供的校码码无效")]
        InvalidVerifyCode = 19,

        /// <summary>
        /// 发送邮件失败。
        /// </summary>
        [System.ComponentModel.Description("发送邮件失败")]
        SendEmailFail = 20,

        /// <summary>
        /// 无效的票据。
        /// </summary>
        [System.ComponentModel.Description("无效的票据")]
        InvalidReceipt = 21,

        /// <summary>
        /// 无效的产品。
        /// </summary>
        [System.ComponentModel.Description("无效的产品")]
        InvalidProduct = 22,

        /// <summary>
        /// 无效的应用程序标识
        /// </summary>
        [System.ComponentModel.Description("无效的应用程序标识")]
        InvalidAppId = 23,

        /// <summary>
        /// 无效商品
        /// </summary>
        [System.ComponentModel.Description("无效的商品")]
        InvalidShop = 24,

        /// <summary>
        /// 游戏币不够。
        /// </summary>
        [System.ComponentModel.Description("游戏币不够")]
        NotEnoughMoney = 25,

        /// <summary>
        /// 无效的数量。
        /// </summary>
        [System.ComponentModel.Description("无效的数量")]
        InvalidCount = 26,

        /// <summary>
        /// 无效的VIP等级。
        /// </summary>
        [System.ComponentModel.Description("无效的VIP等级")]
        InvalidVipLevel = 27,

        /// <summary>
        /// 物品已经存在。
        /// </summary>
        [System.ComponentModel.Description("物品已存在")]
        DuplicateItem = 28,
        /// <summary>
        /// 任务未完成。
        /// </summary>
        [System.ComponentModel.Description("任务未完成")]
        UnfinishedQuest = 29,

        /// <summary>
        /// 已存在未完成的游戏。
        /// </summary>
        [System.ComponentModel.Description("已存在未完成的游戏")]
        DuplicateGame = 30,

        /// <summary>
        /// 已进入游戏房间。
        /// </summary>
        [System.ComponentModel.Description("已进入游戏房间")]
        JoinedRoom = 31,

        /// <summary>
        /// 重复登录
        /// </summary>
        [System.ComponentModel.Description("重复登录")]
        DuplicateLogin = 32,

        /// <summary>
        /// 玩家不在房间中
        /// </summary>
        [System.ComponentModel.Description("玩家不在房间中")]
        NoJoinRoom = 33,

        /// <summary>
        /// 没有游戏,因为游戏结束就为空了,所以是正常的状态
        /// </summary>
        [System.ComponentModel.Description("当前游戏为空")]
        NoGame = 34,
        /// <summary>
        /// 发现未完成的游戏
        /// </summary>
        [System.ComponentModel.Description("当前游戏未完成")]
        UnfinishedGame = 35,

        /// <summary>
        /// 不在能够报名的时间范围内
        /// </summary>
        [System.ComponentModel.Description("报名时间错误")]
        TimeError = 36,

        /// <summary>
        /// 无效的GM命令
        /// </summary>
        [System.ComponentModel.Description("无效的GM命令")]
        InvalidCommand = 37,

        /// <summary>
        /// GM等级不够
        /// </summary>
        [System.ComponentModel.Description("GM等级不够")]
        InvalidGMLevel = 38,

        /// <summary>
        /// 无效的手机号码
        /// </summary>
        [System.ComponentModel.Description("无效的手机号码")]
        InvalidMobile = 39,

        /// <summary>
        /// 无效的验证码
        /// </summary>
        [System.ComponentModel.Description("无效的验证码")]
        InvalidChecksum = 40,

        /// <summary>
        /// 帐号已被封禁
        /// </summary>
        [System.ComponentModel.Description("帐号已被封禁")]
        InvalidProhibitAccounts = 41,


        /// <summary>
        /// 已经报名
        /// </summary>
        [System.ComponentModel.Description("已经报名参加比赛")]
        AlreadySingUp = 42,

        /// <summary>
        /// 超出领取奖励次数
        /// </summary>
        [System.ComponentModel.Description("超出领取奖励次数")]
        BeyondRewardCount = 43,

        /// <summary>
        /// 未到领取奖励时间
        /// </summary>
        [System.ComponentModel.Description("未到领取奖励时间")]
        NotGetRewardTime = 44,

        /// <summary>
        /// 没有场景编号
        /// </summary>
        [System.ComponentModel.Description("没有场景编号")]
        NosceneId = 45,

        /// <summary>
        /// 没有找到相关游戏列表
        /// </summary>
        [System.ComponentModel.Description("没有找到相关游戏列表")]
        NoGameList = 46,

        /// <summary>
        /// ChatErrorInMatch is 47 here and 72 in ErrorCode. It has only the Description attribute,
        /// whose text says chat is not allowed in a match.
        /// </summary>
        [System.ComponentModel.Description("比赛场不可以聊天")]
        ChatErrorInMatch = 47,

        /// <summary>
        /// 重复充值
        /// </summary>
        [System.ComponentModel.Description("重复充值")]
        DuplicateCharge = 48,

        /// <summary>
        /// 无效的订单
        /// </summary>
        [System.ComponentModel.Description("无效的订单")]
        InvalidOrderID = 49,

        /// <summary>
        /// 无效的签名
        /// </summary>
        [System.ComponentModel.Description("无效的签名")]
        InvalidSign = 50,

        //没有位置，人满了
        [System.ComponentModel.Description("没有位置")]
        NoSeat = 51,

        //加房间失败
        [System.ComponentModel.Description("加房间失败")]
        JoinFail = 52,

        //正在出
        [System.ComponentModel.Description("系统正在出牌中")]
        IsPlaying = 53,

        /// <summary>
        /// ServerMentennace is 54 here and 77 in ErrorCode. From Fail onward every member is
        /// numbered explicitly except NickNameExist, which counts on from NoChannelNo at 87 to
        /// become 88, one below LeaveRooming at 89. Inserting a member between NoChannelNo and
        /// LeaveRooming would make two members 89.
        /// </summary>
        [System.ComponentModel.Description("服务器即将进行维护")]
        ServerMentennace = 54,



        /// <summary>
        /// 失败
        /// </summary>
        [System.ComponentModel.Description("失败")]
        Fail = 55,

        //未知道具
        [System.ComponentModel.Description("未知道具")]
        UnknownProp = 56,
        //金币不够
        [System.ComponentModel.Description("金币不够")]
        GoldNotEnough = 57,
       
        //太频繁
        [System.ComponentModel.Description("太频繁")]
        Often = 58,

        //订单号重复
        [System.ComponentModel.Description("订单号重复或已充值")]
        DuplicateOrderID = 59,

        /// <summary>
        /// 卡牌不存在
        /// </summary>
        [System.ComponentModel.Description("卡牌不存在")]
        CardNotExist = 60,

        /// <summary>
        /// 不是庄家
        /// </summary>
        [System.ComponentModel.Description("不是庄家")]
        NotBanker = 61,

        /// <summary>
        /// 玩家未组牌
        /// </summary>
        [System.ComponentModel.Description("玩家未组牌")]
        NotGroupCard = 62,

        /// <summary>
        /// 不需要打牌
        /// </summary>
        [System.ComponentModel.Description("不需要打牌")]
        NotNeedPutCard = 63,

        /// <summary>
        /// 不能打出
        /// </summary>
        [System.ComponentModel.Description("不能打出")]
        CanNotPut = 64,

        /// <summary>
        /// 没有找到游戏操作
        /// </summary>
        [System.ComponentModel.Description("没有找到游戏操作")]
        NotFindGameAction = 65,

        /// <summary>
        /// 没有找到牌组
        /// </summary>
        [System.ComponentModel.Description("没有找到牌组")]
        NotFindCardGroup = 66,

        /// <summary>
        /// 需要比
        /// </summary>
        [System.ComponentModel.Description("需要比")]
        NeedBi = 67,

        /// <summary>
        /// 比错误
        /// </summary>
        [System.ComponentModel.Description("比错误")]
        BiError = 68,

        /// <summary>
        /// 不需要比
        /// </summary>
        [System.ComponentModel.Description("不需要比")]
        NotNeedBi = 69,
        /// <summary>
        /// 不需要子比
        /// </summary>
        [System.ComponentModel.Description("不需要子比")]
        NotNeedSubBi = 70,
        /// <summary>
        /// 需要子比
        /// </summary>
        [System.ComponentModel.Description("需要子比")]
        NeedSubBi = 71,

        /// <summary>
        /// 子比错误
        /// </summary>
        [System.ComponentModel.Description("子比错误")]
        SubBiError = 72,

        /// <summary>
        /// 已经操作了
        /// </summary>
        [System.ComponentModel.Description("已经操作了")]
        AlreadyGameAction = 73,

        /// <summary>
        /// 押注面值不存在
        /// </summary>
        [System.ComponentModel.Description("押注面值不存在")]
        BetFaceNotExist = 74,
        /// <summary>
        /// 押注次数错误
        /// </summary>
        [System.ComponentModel.Description("押注次数错误")]
        BetCountError = 75,

        /// <summary>
        /// 押注面值数量不能为0
        /// </summary>
        [System.ComponentModel.Description("押注面值数量不能为0")]
        BetFaceZero = 76,

        /// <summary>
        /// 转盘游戏未开启
        /// </summary>
        [System.ComponentModel.Description("转盘游戏未开启")]
        TrunTableNoStart = 77,

        /// <summary>
        /// 赢区金币不够
        /// </summary>
        [System.ComponentModel.Description("赢区金币不够")]
        NotEnoughWinMoney = 78,

        /// <summary>
        /// 抽奖次数为0
        /// </summary>
        [System.ComponentModel.Description("可抽奖次数为0")]
        DrawCountZero = 79,

        /// <summary>
        /// 没有报名
        /// </summary>
        [System.ComponentModel.Description("没有报名")]
        NoSignup = 80,

        /// <summary>
        /// 退赛错误
        /// </summary>
        [System.ComponentModel.Description("不能退赛")]
        BowOutMatchError = 81,

        /// <summary>
        /// 报名失败
        /// </summary>
        [System.ComponentModel.Description("报名失败")]
        SingupFail = 82,


        /// <summary>
        /// 没有比赛
        /// </summary>
        [System.ComponentModel.Description("没有比赛")]
        NoMatch = 83,

        /// <summary>
        /// 比赛劵不够
        /// </summary>
        [System.ComponentModel.Description("参赛劵不够")]
        NotEnoughCoupon = 84,

        /// <summary>
        /// 没有紫钻比赛信息
        /// </summary>
        [System.ComponentModel.Description("没有紫钻比赛信息")]
        NoDiamonMatchInfo = 85,

        /// <summary>
        /// 需要升级。
        /// </summary>
        [System.ComponentModel.Description("需要更新")]
        ShouldUpdate =86,

        /// <summary>
        /// 渠道号不存在
        /// </summary>
        [System.ComponentModel.Description("渠道号不存在")]
        NoChannelNo=87,

        /// <summary>
        /// 新昵称已存在
        /// </summary>
        [System.ComponentModel.Description("昵称已存在")]
        NickNameExist,


        /// <summary>
        /// 正在离开房间中
        /// </summary>
        [System.ComponentModel.Description("正在离开房间中")]
        LeaveRooming=89,


       
    }
}
