namespace ALMETRA.Operations
{
    /// <summary>
    /// Error codes are signed 16-bit values, so they must stay within -32768 to 32767. The
    /// numbering is not the one used in ReturnCode, even where names match.
    /// InvalidOperationParameter is 23 here and 3 there, so casting 23 into ReturnCode gives the
    /// unrelated InvalidAppId. Ok, OperationDenied, Fail_StandUp, Fail_Play and Fail_Pass have no
    /// Description attribute, so reading that attribute by reflection finds nothing for them.
    /// Values 19 and 89 are unused.
    /// </summary>
    public enum ErrorCode : short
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
        /// 准备失败,游戏已经开始.
        /// </summary>
        [System.ComponentModel.Description("准备失败,游戏已经开始")]
        Fail_SitDown = 3,

        /// <summary>
        /// 取消准备失败。
        /// </summary>
        Fail_StandUp = 4,

        /// <summary>
        /// 出牌失败。
        /// </summary>
        Fail_Play = 5,

        /// <summary>
        /// 过牌失败。
        /// </summary>
        Fail_Pass = 6,

        /// <summary>
        /// 已经使用。
        /// </summary>
        [System.ComponentModel.Description("已经使用")]
        AlreadyUse = 7,

        /// <summary>
        /// 卡牌状态错误。
        /// </summary>
        [System.ComponentModel.Description("卡牌状态错误")]
        StatuError = 8,

        /// <summary>
        /// 卡牌模型错误。
        /// </summary>
        [System.ComponentModel.Description("卡牌模型错误")]
        ModelError = 9,

        /// <summary>
        /// 出牌手式数量错误。
        /// </summary>
        [System.ComponentModel.Description("卡牌模型数量错误")]
        ModelCountError = 10,

        /// <summary>
        /// 不是当前玩家出牌。
        /// </summary>
        [System.ComponentModel.Description("不是当前玩家出牌")]
        TrunError = 11,

        /// <summary>
        /// 出牌手式和上家不一样。
        /// </summary>
        [System.ComponentModel.Description("牌型和上家不一样")]
        ModelErrorForPre = 12,

        /// <summary>
        /// 出牌比上一次小。
        /// </summary>
        [System.ComponentModel.Description("牌比上一家小")]
        SmallForPre = 13,

        /// <summary>
        /// 不是玩家主动出牌。
        /// </summary>
        [System.ComponentModel.Description("不是玩家主动出牌")]
        NoQualification = 14,

        /// <summary>
        /// 是时候轮到玩家主动出牌了。
        /// </summary>
        [System.ComponentModel.Description("轮到玩家主动出牌")]
        CurActoractive = 15,

        /// <summary>
        /// 不是玩家主动出牌，但是还有牌可以上面的牌。
        /// </summary>
        [System.ComponentModel.Description("要得起")]
        Suffice = 16,

        /// <summary>
        /// 房间已满，没有座位了。
        /// </summary>
        [System.ComponentModel.Description("房间已满，没有座位了")]
        RoomFull = 17,

        /// <summary>
        /// 玩家已经准备了。
        /// </summary>
        [System.ComponentModel.Description("已经准备了")]
        AlreadySitDown = 18,

        /// <summary>
        /// 玩家出了重复的牌。
        /// </summary>
        [System.ComponentModel.Description("玩家出了重复的牌")]
        RepeatCard = 20,

        /// <summary>
        /// 带的牌的数量错误。
        /// </summary>
        [System.ComponentModel.Description("带的牌的数量错误")]
        HvaetakeCard = 21,


        /// <summary>
        /// 下家报单，必须出最大的单牌。
        /// </summary>
        [System.ComponentModel.Description("下家报单，必须出最大的单牌。")]
        ShouldMakeMax = 22,

        /// <summary>
        /// 无效的操作参数。
        /// </summary>
        [System.ComponentModel.Description("无效的操作参数")]
        InvalidOperationParameter = 23,

        /// <summary>
        /// 牌值大小错误。
        /// </summary>
        [System.ComponentModel.Description("牌值大小错误")]
        FaceSizeError = 24,

        /// <summary>
        /// 超时错误。
        /// </summary>
        [System.ComponentModel.Description("超时")]
        TimeOut = 25,

        /// <summary>
        /// 无效的游戏编号。
        /// </summary>
        [System.ComponentModel.Description("无效的游戏编号")]
        InvalidGameId = 26,

        /// <summary>
        /// 用户名已存在。
        /// </summary>
        [System.ComponentModel.Description("用户名已存在")]
        DuplicateUserName = 27,

        /// <summary>
        /// 电子邮件地址已存在。
        /// </summary>
        [System.ComponentModel.Description("已存在与该电子邮件地址对应的用户名")]
        DuplicateEmail = 28,

        /// <summary>
        /// 无效的密码。
        /// </summary>
        [System.ComponentModel.Description("提供的密码无效")]
        InvalidPassword = 29,

        /// <summary>
        /// 无效的电子邮件地址。
        /// </summary>
        [System.ComponentModel.Description("提供的电子邮件地址无效")]
        InvalidEmail = 30,

        /// <summary>
        /// 无效的密码取回答案。
        /// </summary>
        [System.ComponentModel.Description("提供的密码取回答案无效")]
        InvalidAnswer = 31,

        /// <summary>
        /// 无效的任务编号。
        /// </summary>
        [System.ComponentModel.Description("提供的任务编号无效")]
        InvalidQuestion = 32,

        /// <summary>
        /// 无效的用户名。
        /// </summary>
        [System.ComponentModel.Description("提供的用户名无效")]
        InvalidUserName = 33,

        /// <summary>
        /// 身份验证提供程序错误。
        /// </summary>
        [System.ComponentModel.Description("身份验证提供程序返回了错误")]
        ProviderError = 34,

        /// <summary>
        /// 已取消用户创建请求。
        /// </summary>
        [System.ComponentModel.Description("已取消用户创建请求")]
        UserRejected = 35,

        /// <summary>
        /// 无效的昵称。
        /// </summary>
        [System.ComponentModel.Description("提供的昵称无效")]
        InvalidNickName = 36,

        /// <summary>
        /// 已应用。
        /// </summary>
        [System.ComponentModel.Description("已应用")]
        Applied = 37,

        /// <summary>
        /// 未应用。
        /// </summary>
        [System.ComponentModel.Description("未应用")]
        UnApply = 38,

        /// <summary>
        /// 奖励已领取。
        /// </summary>
        [System.ComponentModel.Description("奖励已领取")]
        DuplicateReward = 39,

        /// <summary>
        /// 无效的校验码。
        /// </summary>
        [System.ComponentModel.Description("提供的校码码无效")]
        InvalidVerifyCode = 40,

        /// <summary>
        /// 发送邮件失败。
        /// </summary>
        [System.ComponentModel.Description("发送邮件失败")]
        SendEmailFail = 41,

        /// <summary>
        /// 无效的票据。
        /// </summary>
        [System.ComponentModel.Description("无效的票据")]
        InvalidReceipt = 42,

        /// <summary>
        /// 无效的产品。
        /// </summary>
        [System.ComponentModel.Description("无效的产品")]
        InvalidProduct = 43,

        /// <summary>
        /// 无效的应用程序标识
        /// </summary>
        [System.ComponentModel.Description("无效的应用程序标识")]
        InvalidAppId = 94,

        /// <summary>
        /// 无效商品
        /// </summary>
        [System.ComponentModel.Description("无效的商品")]
        InvalidShop = 95,

        /// <summary>
        /// 游戏币不够。
        /// </summary>
        [System.ComponentModel.Description("游戏币不够")]
        NotEnoughMoney = 44,

        /// <summary>
        /// 无效的数量。
        /// </summary>
        [System.ComponentModel.Description("无效的数量")]
        InvalidCount = 45,

        /// <summary>
        /// 无效的VIP等级。
        /// </summary>
        [System.ComponentModel.Description("无效的VIP等级")]
        InvalidVipLevel = 46,

        /// <summary>
        /// 物品已经存在。
        /// </summary>
        [System.ComponentModel.Description("物品已存在")]
        DuplicateItem = 47,
        /// <summary>
        /// 任务未完成。
        /// </summary>
        [System.ComponentModel.Description("任务未完成")]
        UnfinishedQuest = 48,

        /// <summary>
        /// 已存在未完成的游戏。
        /// </summary>
        [System.ComponentModel.Description("已存在未完成的游戏")]
        DuplicateGame = 49,

        /// <summary>
        /// 已进入游戏房间。
        /// </summary>
        [System.ComponentModel.Description("已进入游戏房间")]
        JoinedRoom = 50,

        /// <summary>
        /// 重复登录
        /// </summary>
        [System.ComponentModel.Description("重复登录")]
        DuplicateLogin = 51,

        /// <summary>
        /// 玩家不在房间中
        /// </summary>
        [System.ComponentModel.Description("玩家不在房间中")]
        NoJoinRoom = 52,

        /// <summary>
        /// 没有游戏,因为游戏结束就为空了,所以是正常的状态
        /// </summary>
        [System.ComponentModel.Description("当前游戏为空")]
        NoGame = 53,
        /// <summary>
        /// 发现未完成的游戏
        /// </summary>
        [System.ComponentModel.Description("当前游戏未完成")]
        UnfinishedGame = 54,

        /// <summary>
        /// 不在能够报名的时间范围内
        /// </summary>
        [System.ComponentModel.Description("报名时间错误")]
        TimeError = 55,

        /// <summary>
        /// 无效的GM命令
        /// </summary>
        [System.ComponentModel.Description("无效的GM命令")]
        InvalidCommand = 56,

        /// <summary>
        /// GM等级不够
        /// </summary>
        [System.ComponentModel.Description("GM等级不够")]
        InvalidGMLevel = 57,

        /// <summary>
        /// 无效的手机号码
        /// </summary>
        [System.ComponentModel.Description("无效的手机号码")]
        InvalidMobile = 58,

        /// <summary>
        /// 无效的验证码
        /// </summary>
        [System.ComponentModel.Description("无效的验证码")]
        InvalidChecksum = 59,

        /// <summary>
        /// 帐号已被封禁
        /// </summary>
        [System.ComponentModel.Description("帐号已被封禁")]
        InvalidProhibitAccounts = 60,


        /// <summary>
        /// 已经报名
        /// </summary>
        [System.ComponentModel.Description("已经报名参加比赛")]
        AlreadySingUp = 61,

        /// <summary>
        /// 超出领取奖励次数
        /// </summary>
        [System.ComponentModel.Description("超出领取奖励次数")]
        BeyondRewardCount = 62,

        /// <summary>
        /// 未到领取奖励时间
        /// </summary>
        [System.ComponentModel.Description("未到领取奖励时间")]
        NotGetRewardTime = 63,

        /// <summary>
        /// 没有场景编号
        /// </summary>
        [System.ComponentModel.Description("没有场景编号")]
        NosceneId = 64,

        /// <summary>
        /// 没有找到相关游戏列表
        /// </summary>
        [System.ComponentModel.Description("没有找到相关游戏列表")]
        NoGameList = 65,

        /// <summary>
        /// 重复充值
        /// </summary>
        [System.ComponentModel.Description("重复充值")]
        DuplicateCharge = 66,

        /// <summary>
        /// 无效的订单
        /// </summary>
        [System.ComponentModel.Description("无效的订单")]
        InvalidOrderID = 67,

        /// <summary>
        /// 无效的签名
        /// </summary>
        [System.ComponentModel.Description("无效的签名")]
        InvalidSign = 68,

        //未报名
        [System.ComponentModel.Description("没有报名")]
        NoSignup = 69,

        //退赛错误
        [System.ComponentModel.Description("不能退赛")]
        BowOutMatchError = 70,

        //报名失败
        [System.ComponentModel.Description("报名失败")]
        SingupFail = 71,

        /// <summary>
        /// ChatErrorInMatch is 72 here but 47 in ReturnCode. It has only the Description attribute,
        /// whose text says chat is not allowed in a match.
        /// </summary>
        [System.ComponentModel.Description("比赛场不可以聊天")]
        ChatErrorInMatch = 72,


        //没有比赛
        [System.ComponentModel.Description("没有比赛")]
        NoMatch = 73,
        //没有位置，人满了
        [System.ComponentModel.Description("没有位置")]
        NoSeat = 74,

        //加房间失败
        [System.ComponentModel.Description("加房间失败")]
        JoinFail = 75,


        //正在出
        [System.ComponentModel.Description("系统正在出牌中")]
        IsPlaying = 76,

        /// <summary>
        /// ServerMentennace is 77 here and 54 in ReturnCode. After BowOutMatchTooMore at 78, the
        /// following members have no number of their own and count up from it: NotEnoughCoupon 79,
        /// NoDiamonMatchInfo 80, Fail 81, UnknownProp 82, GoldNotEnough 83, Often 84,
        /// DuplicateOrderID 85, IsLockedOut 86, NoChannelNo 87 and ShouldUpdate 88. InvalidRoomId
        /// is then pinned at 90, leaving 89 unused. DuplicateAgentCode and InvalidAgentCode count
        /// on to 91 and 92, which is why LeaveRooming can be pinned at 93. Inserting or removing a
        /// member in either run changes every value after it, up to the next explicit number. If
        /// the first run grows past 89, it collides with InvalidRoomId, and any insertion in the
        /// second run makes two members 93.
        /// </summary>
        [System.ComponentModel.Description("服务器即将进行维护")]
        ServerMentennace = 77,


        //退赛时间错误
        [System.ComponentModel.Description("您主动退赛次数过多，请在惩罚时间后再次报名")]
        BowOutMatchTooMore = 78,
        
       
        
        //比赛券不够
        [System.ComponentModel.Description("参赛劵不够")]
        NotEnoughCoupon,

        //没有比赛
        [System.ComponentModel.Description("没有紫钻比赛信息")]
        NoDiamonMatchInfo,

        /// <summary>
        /// 失败
        /// </summary>
        [System.ComponentModel.Description("失败")]
        Fail,


        //未知道具
        [System.ComponentModel.Description("未知道具")]
        UnknownProp,
        //金币不够
        [System.ComponentModel.Description("金币不够")]
        GoldNotEnough,
        //太频繁
        [System.ComponentModel.Description("太频繁")]
        Often,

        //订单号重复
        [System.ComponentModel.Description("订单号重复或已充值")]
        DuplicateOrderID,

        /// <summary>
        /// 临时封止
        /// </summary>
        [System.ComponentModel.Description("帐号因尝试密码错误次数过多被锁定")]
        IsLockedOut,

        /// <summary>
        /// 渠道号不存在
        /// </summary>
        [System.ComponentModel.Description("渠道号不存在")]
        NoChannelNo,

        /// <summary>
        /// 需要升级。
        /// </summary>
        [System.ComponentModel.Description("需要更新")]
        ShouldUpdate,

        /// <summary>
        /// 无效的房间编号
        /// </summary>
        [System.ComponentModel.Description("无效的房间编号")]
        InvalidRoomId = 90,

        /// <summary>
        /// 邀请码已存在
        /// </summary>
        [System.ComponentModel.Description("邀请码已存在")]
        DuplicateAgentCode,
        /// <summary>
        /// 无效的邀请码
        /// </summary>
        [System.ComponentModel.Description("无效的邀请码")]
        InvalidAgentCode,
        /// <summary>
        /// 正在离开房间中
        /// </summary>
        [System.ComponentModel.Description("正在离开房间中")]
        LeaveRooming = 93,
    }
}
