namespace ALMETRA.Operations
{
    /// <summary>
    /// Codes are bytes, so every value must stay within 0 to 255 and match the number the server
    /// uses for the same request. Every member has an explicit value, so adding or reordering
    /// members shifts nothing. Declaration order is not numeric order, though: Heart is 0 yet sits
    /// after Ping at 63, and Echo at 57 comes just before GetGlamours at 65. The values in use are
    /// 0 to 15, 17 to 70 and 100 to 109, which leaves 16 free. Several names
    /// also appear in EventCode with other numbers. For example, Join is 58 here and 1 there, and
    /// Signup is 48 here and 29 there, so a request code must never be read as an event code.
    /// </summary>
    public enum OperationCode : byte
    {
        /// <summary>
        /// 加入某游戏房间(创建或加入)。
        /// </summary>
        Join = 58,

        /// <summary>
        /// 离开游戏房间。
        /// </summary>
        Leave = 59,

        /// <summary>
        /// 广播事件给某房间中其他玩家。
        /// </summary>
        RaiseEvent = 60,

        /// <summary>
        /// 设置游戏房间属性或玩家属性。
        /// </summary>
        SetProperties = 61,

        /// <summary>
        /// 根据索引获取游戏房间属性或游戏玩家属性。
        /// </summary>
        GetProperties = 62,

        /// <summary>
        /// ping服务器。
        /// </summary>
        Ping = 63,

        /// <summary>
        /// Heart。
        /// </summary>
        Heart = 0,

        /// <summary>
        /// 改变分组。
        /// </summary>
        ChangeGroups = 64,

        /// <summary>
        /// 通过电子邮箱查找账号。
        /// </summary>
        FindAccount = 1,

        /// <summary>
        /// 通过账户昵称查找账号。
        /// </summary>
        FindNickName = 2,

        /// <summary>
        /// 注册账户。
        /// </summary>
        Register = 3,

        /// <summary>
        /// 登陆。
        /// </summary>
        Login = 4,

        /// <summary>
        /// 登出。
        /// </summary>
        LogOut = 5,

        /// <summary>
        /// 发送令牌表。
        /// </summary>
        ChatHistory = 6,

        /// <summary>
        /// 验证票据。
        /// </summary>
        ReportDevice = 7,

        /// <summary>
        /// 获取商品列表。
        /// </summary>
        Spin = 8,

        /// <summary>
        /// 购买商品。
        /// </summary>
        ClearInventory = 9,

        /// <summary>
        /// 获取昵称列表。
        /// </summary>
        FindFriend = 10,

        /// <summary>
        /// 获取玩家信息。
        /// </summary>
        GetUser = 11,

        /// <summary>
        /// 设置玩家信息。
        /// </summary>
        SetUser = 12,

        /// <summary>
        /// 准备开始游戏。
        /// </summary>
        SitDown = 13,

        /// <summary>
        /// 取消准备开始游戏。
        /// </summary>
        StandUp = 14,

        /// <summary>
        /// 出牌。
        /// </summary>
        Play = 15,

        /// <summary>
        /// 联系。
        /// </summary>
        Contact = 17,

        /// <summary>
        /// 获取服务器时间。
        /// </summary>
        Time = 18,

        /// <summary>
        /// 获取游戏编号。
        /// </summary>
        GetGameId = 19,

        /// <summary>
        /// 通下达命令给玩家。
        /// </summary>
        Call = 20,

        /// <summary>
        /// 获取任务列表。
        /// </summary>
        GetQuest = 21,

        /// <summary>
        /// 获取商品列表。
        /// </summary>
        GetShop = 22,

        /// <summary>
        /// 执行GM命令。
        /// </summary>
        Command = 23,

        /// <summary>
        /// 按日、周、月领取奖存击。
        /// </summary>
        GetReward = 24,

        /// <summary>
        /// 通过账户查找奖励（是否领取，）
        /// </summary>
        FindReward = 25,

        /// <summary>
        /// 修改用户电子邮箱。
        /// </summary>
        ChangeEmail = 26,

        /// <summary>
        /// 游戏房间属性。
        /// </summary>
        GetRoomProperties = 27,

        /// <summary>
        /// 验证票据。
        /// </summary>
        VerifyReceipt = 28,

        /// <summary>
        /// 获取指定玩家手式。
        /// </summary>
        GetFixedCard = 29,

        /// <summary>
        /// 获取Vip信息。
        /// </summary>
        GetVipProperties = 30,

        /// <summary>
        /// 获取商品信息。
        /// </summary>
        GetProduct = 31,

        /// <summary>
        /// 购买商品。
        /// </summary>
        BuyShop = 32,

        /// <summary>
        /// 获取物品列表。
        /// </summary>
        GetItems = 33,

        /// <summary>
        /// 购买记录。
        /// </summary>
        ShoppingLog = 34,

        /// <summary>
        /// 充值记录。
        /// </summary>
        ChargeLog = 35,

        /// <summary>
        /// 完成任务。
        /// </summary>
        FinishQuest = 36,

        /// <summary>
        /// 获取是否存在未完成的游戏。
        /// </summary>
        GetCurrentGame = 37,

        /// <summary>
        /// 获取游戏配置。
        /// </summary>
        GetConfig = 38,

        /// <summary>
        /// 获取在线人数。
        /// </summary>
        GetOnlineCount = 39,

        /// <summary>
        /// 赠送物品。
        /// </summary>
        Grant = 40,

        /// <summary>
        /// 获取头像。
        /// </summary>
        GetAvatar = 41,

        /// <summary>
        /// 查看游戏信息。
        /// </summary>
        LookGame = 42,

        /// <summary>
        /// 生成订单。
        /// </summary>
        CreateOrder = 43,

        /// <summary>
        /// 通知订单支付状态。
        /// </summary>
        NotifyOrder = 44,

        /// <summary>
        /// 设置AI
        /// </summary>
        UseAIStatus = 45,

        /// <summary>
        /// 获取公告
        /// </summary>
        GetNotices = 46,

        /// <summary>
        /// 退赛
        /// </summary>
        BowOut = 47,

        /// <summary>
        /// 报名
        /// </summary>
        Signup = 48,

        /// <summary>
        /// 获取位置
        /// </summary>
        GetSeat = 49,

        /// <summary>
        /// 获取牌局数据
        /// </summary>
        GetCards = 50,
      

        /// <summary>
        /// 获取个人赛事奖励
        /// </summary>
        GetMatchRewardForActor = 51,

        /// <summary>
        /// 获取比赛场赛事奖励
        /// </summary>
        GetMatchReward = 52,

        /// <summary>
        /// 日期获取比赛场赛事奖励
        /// </summary>
        GetMatchRewardByDate = 53,

        /// <summary>
        /// 根据赛程编号获取赛事信息
        /// </summary>
        GetMatchInfoByScheduleId = 54,

        /// <summary>
        /// 获取紫钻赛赛事信息
        /// </summary>
        GetMatchInfoForDiamon = 55,

        /// <summary>
        /// 获取赛事说明
        /// </summary>
        GetMatchDescipt = 56,

        /// <summary>
        /// 测试网络
        /// </summary>
        Echo=57,

        /// <summary>
        /// 获取互动表情列表
        /// </summary>
        GetGlamours = 65,

        /// <summary>
        /// This member has no summary. Its request code is 66, while the event of the same name in
        /// EventCode is 43. Code that switches on one of the two enums must not be handed a value
        /// of the other.
        /// </summary>
        InteractGlamour = 66,

        /// <summary>
        /// 发送邮件
        /// </summary>
        SendMail = 67,

        /// <summary>
        /// 绑定用户
        /// </summary>
        BindUser = 68,
        /// <summary>获取昵称- 如果找不到则返回一个新的 </summary>
        GetNickName = 69,
        /// <summary>带额外验证的登陆。</summary>
        LoginNew = 70,



        /// <summary>
        /// 获取好友房间服务器地址。
        /// </summary>
        GetShareRoom = 100,

        /// <summary>
        /// 创建好友房间。
        /// </summary>
        CreateShareRoom = 101,

        /// <summary>
        /// 加入好友房间。
        /// </summary>
        JoinShareRoom = 102,
        
        /// <summary>
        /// 关闭好友房间。
        /// </summary>
        CloseShareRoom = 103,

        /// <summary>
        /// 踢出好友房间。
        /// </summary>
        Kickedout = 104,
        /// <summary>
        /// 准备开始游戏。
        /// </summary>
        ReadyShareRoom = 105,

        /// <summary>
        /// 获取好友房间日志
        /// </summary>
        GetShareLog = 106,

        /// <summary>
        /// 获取好友房间日志详细
        /// </summary>
        GetShareLogDetail = 107,
      
        /// <summary>
        /// 游戏中获取某玩家的属性
        /// </summary>
        GetShareActorProperties = 108,

        /// <summary>
        /// 设置邀请码
        /// </summary>
        SetAgentCode = 109,
    }
}
