/*
 * Builds request payloads for login, profile edits, payments, shop and mail, and sends each
 * through PhotonClient.send as alternating key/value pairs; the results return as operation
 * responses broadcast by PhotonClient. Because send throttles by operation code, two calls sharing
 * one code within 50 ms, such as editAvatar then editSex, drop the second. Also declares the
 * byte-backed GameParameterCode and PokerStatus enums.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.spring.paohuzi.socket;
using ALMETRA.Operations;
using TestIP;
using UnityEngine;

/// <summary>
/// Members without a value continue from the one before: TrunRemainTime is 5, EGameStatus 6, GameId
/// 7, RoomId 8, UserId 9, HandIndex 10, HandType 11 and CardCodeList 12, before the explicit 13.
/// </summary>
public enum GameParameterCode : byte
{
    GameData = 1, // byte[]
    GameStepData = 2, // byte[]
    PlayerData = 3, // object[]
    TrunSeatLocation = 4,
    TrunRemainTime, // 出牌或叫分剩余时间
    EGameStatus,
    GameId,
    RoomId,
    UserId,
    // PlayCard
    HandIndex,
    HandType,
    CardCodeList,//出牌code
    //WuKongTianJiang
    OperationModel = 13,
    Modelcount = 14,
    //BiaoQing
    FaceSize = 15,
    //AddTime
    AddTime = 16,
    // PlayerData
    ActorNr = 17,
    NickName = 18,
    Sex = 19,
    Avatar = 20,
    Grade = 21, // 段位
    Exp = 22, // 经验
    Money = 23,
    Score = 24, // 积分
    Vip = 25, // vip等级
    SeatLocation = 26,
    //PlayerCardResult
    RequestPlayerCardCodes = 27,
    //PlayerData
    SurplusCardCount = 28, // 剩余手牌数量
    //GameResult
    SoonHandCount = 29,
    SoonHandType = 30,
    Diamond = 31,
    Fail = 32,
    Win = 33,
    IsUseAI = 34,
    Stage = 35,
}

/// <summary>
/// Byte-backed, so PhotonData.getEnum can read a value stored as a byte.
/// </summary>
public enum PokerStatus : byte
{
    FaceUp = 0,
    FaceDown = 1,
    Disabled = 2,
    Hidden = 3,
    AlreadyOut = 4
}

namespace com.spring.paohuzi.socket
{
public class UserClient
{
	/// <summary>
	/// Stored token used by the parameterless login.
	/// </summary>
	public static string token;
	public static string deviceToken = string.Empty;

	public static void sendToken(Hashtable hashToken)
	{
		// The hashtable travels as a single Properties value of a ChatHistory request.
		PhotonClient.send (OperationCode.ChatHistory, new object[] {ParameterCode.Properties,hashToken});
	}


	public static void login(string token, int photonType = 1)
    {
        // When the lookup returns null, the loopback address text is sent instead.
        var pAddress = IPAddressReader.GetPublicIpAddress();
        // Device details go as one string-keyed dictionary under the Data parameter.
        Dictionary<string, string> data = new Dictionary<string, string>();
        data.Add("deviceModel", UnityEngine.SystemInfo.deviceModel);
        data.Add("deviceName", UnityEngine.SystemInfo.deviceName);
        data.Add("operatingSystem", UnityEngine.SystemInfo.operatingSystem);
        data.Add("deviceUniqueIdentifier", UnityEngine.SystemInfo.deviceUniqueIdentifier);
        data.Add("deviceType", UnityEngine.SystemInfo.deviceType.ToString());

        // The token travels under Password and photonType under Count; ItemId and ItemId2 are sent
        // as fixed values.
        PhotonClient.send(OperationCode.LoginNew,
            ParameterCode.Password, token,
            ParameterCode.ItemId, 170,
            ParameterCode.ItemId2, 1,
            ParameterCode.Ip, pAddress != null ? pAddress.ToString() : "127.0.0.1",
            ParameterCode.Data, data,
            ParameterCode.Count, photonType);
    }

    public static void loginOut()
    {
        PhotonClient.send(OperationCode.LogOut);
        // Cleared right after LogOut is queued, so the disconnect that follows takes the plain
        // path and is not retried.
        PhotonClient.isNeedConnect = false;
    }

    public static void checkNickName(String nickName)
    {
    }

    public static void randomNickName()
    {
    }

    public static void editNickName(string nickName, int sex)
    {
        // The Code parameter selects which SetUser variant the server applies: 4 for nickname, sex
        // and avatar together, 0 for avatar, 2 for sex, 5 for language.
        // The avatar is sent as the sex value turned into a string, and the area is always "0".
        PhotonClient.send(OperationCode.SetUser, ParameterCode.Code, (byte)4, ParameterCode.NickName,
            nickName, ParameterCode.Sex, sex, ParameterCode.Avatar, sex + string.Empty, ParameterCode.Area, "0");
    }

    public static void editAvatar(byte avatar)
    {
        global::garnotix.units.LogManager.info("修改头像:", avatar);
        PhotonClient.send(OperationCode.SetUser, ParameterCode.Code, (byte)0,ParameterCode.Avatar, avatar+string.Empty);
    }

    /// <summary>
    /// Sends no Code parameter, unlike the other SetUser requests.
    /// </summary>
    public static void editArea(string area)
    {
        PhotonClient.send(OperationCode.SetUser, ParameterCode.Area, area);
    }

    public static void editLanguage(int language)
    {
        PhotonClient.send(OperationCode.SetUser, ParameterCode.Code, (byte)5, ParameterCode.Count, language);
    }

    public static void editSex(int sex)
    {
        PhotonClient.send(OperationCode.SetUser, ParameterCode.Code, (byte)2, ParameterCode.Sex, sex);
    }

    public static void login()
    {
        // Uses photonType 1 by default.
        login(UserClient.token);
    }

    public static void joinMatch(byte type)
    {
    }

    public static void getProduct()
    {
    }

    public static void getListRoom()
    {
    }

    public static void getListRank(byte code, byte amount, byte count)
    {
    }

    public static void chat(String data)
    {
    }

    public static void buyAvatar(int code)
    {
    }

    public static void getPackage()
    {
    }

    public static void createOrder(int payId,int productId)
    {
        // Sends the payment and product ids as ints under PayId and ProductId.
        PhotonClient.send(OperationCode.CreateOrder, ParameterCode.PayId, payId, ParameterCode.ProductId, productId);
    }

    public static void verifyReceipt(string productId,byte[] receiptData)
    {
        // The product id goes as a string under ItemId and the receipt bytes under Data.
        PhotonClient.send(OperationCode.ReportDevice, ParameterCode.ItemId, productId, ParameterCode.Data, receiptData);
    }

    public static void notifyOrder(int payId, int productId, string orderId)
    {
        // Repeats the payment and product ids and adds the order id string.
        PhotonClient.send(OperationCode.NotifyOrder, ParameterCode.PayId, payId, ParameterCode.ProductId, productId, ParameterCode.OrderId, orderId);
    }

    #region Shop


    /// <summary>
    /// SHop
    /// </summary>
    public static void GetShop()
    {
        // Sends the Spin operation with no parameters.
        PhotonClient.send(OperationCode.Spin);

    }

    public static void BuyShop(int shopid)
    {
        // Sends the shop id under ShopId with the ClearInventory operation.
        PhotonClient.send(OperationCode.ClearInventory, ParameterCode.ShopId, shopid);
    }
    #endregion

    #region Mail
    public static void GetItems()
    {
        PhotonClient.send(OperationCode.GetItems);
    }
    #endregion

    #region Mail
    public static void SendMail(String text,String data)
    {
        // Sends both strings, text under Text and data under Data.
        PhotonClient.send(OperationCode.SendMail, ParameterCode.Text, text, ParameterCode.Data, data);
    }

    /// <summary>
    /// 获取昵称列表
    /// </summary>
    public static void GetNickName()
    {
        // Sends FindFriend with no parameters.
        PhotonClient.send(OperationCode.FindFriend);

    }
    #endregion

}
}
