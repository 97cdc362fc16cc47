/*
 * Sends UserClient and GameClient requests straight from a logged-in client and checks the
 * server's return codes and replies. Every check goes through Reply, which registers a listener
 * for one operation, sends, and runs frames until a code arrives. Player reads the server's own
 * account so its state can be compared with the client's. The tests cover profile edits, lobby
 * queries and refusals, orders that are never credited, and room actions with a Bot as the other
 * player.
 */
extern alias srv;
using System;
using System.Collections;
using ALMETRA.Operations;
using com.spring.paohuzi;
using com.spring.paohuzi.socket;
using ExitGames.Client.Photon;
using srv::Server;
using Xunit;

// The game server's requests that no screen sends yet, through UserClient and GameClient from the logged-in client.
public class RequestTests
{
    const string Lobby = Flow.Panels + "GameLobbyPanel", Room = Flow.Panels + "GameRoom/RoomPanel";

    /// <summary>Sends the request and runs frames until its reply arrives; gives the return code (and the reply to read).</summary>
    static int Reply(OperationCode op, Action send, Action<Hashtable> read = null)
    {
        // int.MinValue marks "no reply yet"; 0 is success.
        int code = int.MinValue;
        // read runs inside the listener on a copy, so whatever it keeps stays valid after that
        // frame.
        Action<int, PhotonData> heard = (c, d) => { code = c; read?.Invoke(new Hashtable(d.data)); }; // the client reuses d after its listeners
        PhotonClient.addOpListener(op, heard);
        // This wait lets consecutive Reply calls for the same operation both reach the server.
        Flow.Do("wait 60"); // the client drops a code sent again within 50 ms
        send();
        bool got = Flow.Until(() => code != int.MinValue);
        // The listener is removed before the assert, so a missing reply does not leave it attached
        // for later tests.
        PhotonClient.removeOpListener(op, heard);
        Assert.True(got, "no reply to " + op);
        return code;
    }

    /// <summary>
    /// Reads the account the server holds, by name and under the server lock, rather than what the
    /// client shows.
    /// </summary>
    static Account Player(string name) { lock (Flow.Server) return Flow.Server.Accounts.Find(a => a.Name == name); }

    [Fact]
    public void ProfileEditsChangeThePlayersProperties()
    {
        Flow.Login("req1");
        // Each profile field is sent as its own SetUser request and answered 0.
        Assert.Equal(0, Reply(OperationCode.SetUser, () => UserClient.editNickName("Renamed", 1)));
        Assert.True(Flow.Until(() => Flow.Shows(Lobby + "/nickNameLabel", "Renamed")), "new name not shown");
        // A blank name is refused as InvalidNickName and leaves Renamed in place.
        Assert.Equal((int)ErrorCode.InvalidNickName, Reply(OperationCode.SetUser, () => UserClient.editNickName(" ", 1)));
        Assert.Equal(0, Reply(OperationCode.SetUser, () => UserClient.editSex(1)));
        Assert.Equal(0, Reply(OperationCode.SetUser, () => UserClient.editAvatar(3)));
        Assert.Equal(0, Reply(OperationCode.SetUser, () => UserClient.editArea("Hunan")));
        Assert.Equal(0, Reply(OperationCode.SetUser, () => UserClient.editLanguage(2)));
        var me = Game.game.myPlayer;
        // All five fields are compared at once against the client's own player; the avatar comes
        // back as the string "3".
        Assert.Equal(("Renamed", 0, "3", "Hunan", 2), (me.NickName, (int)me.Sex, me.AvatarUrl, me.Area, me.language));
    }

    [Fact]
    public void LobbyQueriesAnswerAndWhatIsNotThereIsRefused()
    {
        Flow.Login("req3");
        Hashtable props = null, online = null, names = null;
        Assert.Equal(0, Reply(OperationCode.GetProperties, GameClient.GetProperties, d => props = d));
        // A new account holds 100 money, and its id is returned under ActorNr.
        Assert.Equal<(object, object)>((Player("req3").Id, 100L), (props[(byte)ParameterCode.ActorNr], props[(byte)ParameterCode.Money]));
        Assert.Equal(0, Reply(OperationCode.GetOnlineCount, GameClient.GetOnlineCount, d => online = d));
        // The client itself counts, so at least one player is online.
        Assert.True((int)online[(byte)ParameterCode.Count] >= 1);
        Assert.Equal(0, Reply(OperationCode.FindFriend, UserClient.GetNickName, d => names = d));
        Assert.Contains("req3", (string[])names[(byte)ParameterCode.Data]);
        // Each row holds a sender, the operation its reply comes under, and the expected code. The
        // reply operation can differ from the method's name: GetShop answers under Spin, and
        // BuyShop under ClearInventory. Putting op in both tuples makes a failing row name its
        // operation.
        foreach (var (send, op, code) in new (Action, OperationCode, ErrorCode)[]
        {
            (UserClient.GetShop, OperationCode.Spin, 0), (UserClient.GetItems, OperationCode.GetItems, 0),
            (GameClient.FindReward, OperationCode.FindReward, 0), (GameClient.GetQuest, OperationCode.GetQuest, 0),
            (() => UserClient.sendToken(new Hashtable { { "token", "t1" } }), OperationCode.ChatHistory, 0),
            (() => GameClient.GetQuest(7), OperationCode.GetQuest, ErrorCode.InvalidOperationParameter),
            (() => GameClient.GetReward(1), OperationCode.GetReward, ErrorCode.NotGetRewardTime),
            (() => UserClient.BuyShop(1), OperationCode.ClearInventory, ErrorCode.InvalidShop),
            (GameClient.JoinRoom, OperationCode.Join, ErrorCode.NoJoinRoom), (GameClient.GetShareActorProperties, OperationCode.GetShareActorProperties, ErrorCode.NoJoinRoom),
        })
            Assert.Equal((op, (int)code), (op, Reply(op, send)));
        // The refused item reads as such, not as another error of the same number.
        Assert.Equal("无效的商品", ((ErrorCode)Reply(OperationCode.ClearInventory, () => UserClient.BuyShop(1))).GetEnumDescription());
    }

    [Fact]
    public void OrdersAreMadeButNeverPaidOrCredited()
    {
        Flow.Login("req4");
        string order = null;
        // createOrder returns the order id under Data.
        Assert.Equal(0, Reply(OperationCode.CreateOrder, () => UserClient.createOrder(1, 6), d => order = (string)d[(byte)ParameterCode.Data]));
        // Notifying that order, from either client, is refused as InvalidOrderID, so nothing marks
        // it paid.
        Assert.Equal((int)ErrorCode.InvalidOrderID, Reply(OperationCode.NotifyOrder, () => UserClient.notifyOrder(1, 6, order)));
        Assert.Equal((int)ErrorCode.InvalidOrderID, Reply(OperationCode.NotifyOrder, () => GameClient.NotifyOrder(order)));
        // A one-byte receipt is refused as InvalidReceipt; the reply to UserClient.verifyReceipt
        // comes under ReportDevice.
        Assert.Equal((int)ErrorCode.InvalidReceipt, Reply(OperationCode.ReportDevice, () => UserClient.verifyReceipt("p6", new byte[] { 1 })));
        Assert.Equal((int)ErrorCode.InvalidReceipt, Reply(OperationCode.VerifyReceipt, () => GameClient.VerifyReceipt("p6", new byte[] { 1 })));
        // Money stays at the starting 100, both on the server and on the client.
        Assert.Equal((100L, 100L), (Player("req4").Money, Game.game.myPlayer.Gold));
    }

    [Fact]
    public void InARoomTheOwnerKicksAndThePlayersAreListed()
    {
        Flow.Login("req2");
        Flow.Do("call " + Lobby + " openCreateRoom");
        Flow.Do("call " + Lobby + " onClickRoomCount 10");
        Flow.Do("call " + Lobby + " createShareRoom");
        // Player("req2").Room being set shows that the server has seated the owner in the new
        // room.
        Assert.True(Flow.Until(() => Flow.Find(Room) != null && Player("req2").Room != null), "no room");
        var bot = new Bot("req2b");
        // The bot joins by sending the room id under ItemId.
        Assert.Equal(0, bot.Ask(OperationCode.JoinShareRoom, ParameterCode.ItemId, Player("req2").Room.Id).ReturnCode);
        // The counts are taken before the client acts, so bot.Event waits for the join and chat
        // events that come after them.
        int joins = bot.Count(Wire.Event, (byte)EventCode.Join), chats = bot.Count(Wire.Event, (byte)EventCode.Chat);

        // Once the client is in a share room, JoinRoom is answered 0; in the lobby it was refused
        // as NoJoinRoom.
        Assert.Equal(0, Reply(OperationCode.Join, GameClient.JoinRoom));
        bot.Event(EventCode.Join, joins);
        Hashtable seated = null;
        Assert.Equal(0, Reply(OperationCode.GetShareActorProperties, GameClient.GetShareActorProperties, d => seated = d));
        Assert.True(((IDictionary)seated[(byte)ParameterCode.ActorProperties]).Contains(bot.Id));
        Assert.Equal(0, Reply(OperationCode.RaiseEvent, () => GameClient.RaiseChatFace(5)));
        // Chat face 5 reaches the bot in the chat event's Data, under key 87.
        Assert.Equal(5, ((IDictionary)bot.Event(EventCode.Chat, chats).Parameters[(byte)ParameterCode.Data])[(byte)87]);

        // Only the owner kicks, and the kicked player is out of the room and told so.
        Assert.True(Flow.Until(() => Flow.Shows(Room, "req2b")), "joined player not shown");
        // The bot, which is not the owner, is denied when it tries to kick the owner.
        Assert.Equal((short)ErrorCode.OperationDenied, bot.Ask(OperationCode.Kickedout, ParameterCode.ActorNr, Player("req2").Id).ReturnCode);
        Assert.Equal(0, Reply(OperationCode.Kickedout, () => GameClient.Kickedout(bot.Id)));
        // The kicked bot receives CloseShareRoom, and the server clears its room.
        bot.Event(EventCode.CloseShareRoom);
        Assert.Null(Player("req2b").Room);
        Assert.True(Flow.Until(() => !Flow.Shows(Room, "req2b")), "kicked player still shown");
    }
}
