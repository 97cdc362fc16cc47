/*
 * Walks the lobby as a player does: the notice, the create dialog and its stored options, creating
 * and joining rooms by code, the room button, match records, invitation codes and the contact
 * form. Each test logs in its own name through Lobby and drives GameLobbyPanel with typed Flow
 * commands. The outcome is checked on screen and in the in-process server's Accounts, Rooms,
 * Prices and Logs, which are read under the server's lock. Bots fill in owners, other players and
 * agents. InRoom ties the two sides together by waiting for the seat on the server, then for that
 * room id on screen.
 */
extern alias srv;
using System;
using System.Collections;
using System.Linq;
using ALMETRA.Operations;
using srv::Server;
using Xunit;

// The lobby's jobs (C1-C5, C7-C10, C12) as a player goes through them on GameLobbyPanel and its parts.
public class LobbyTests
{
    /// <summary>
    /// L is the lobby path, Lb its child prefix, Room the room panel's child prefix, and Prompt the
    /// popup dialogs' prefix.
    /// </summary>
    const string L = Flow.Panels + "GameLobbyPanel", Lb = L + "/", Room = Flow.Panels + "GameRoom/RoomPanel/", Prompt = "UI Root/PromptPanel/";

    /// <summary>
    /// True once the dialog is active and its shown tree contains the text.
    /// </summary>
    static bool Prompted(string dialog, string text) => Flow.Until(() => Flow.Find(Prompt + dialog) != null && Flow.Shows(Prompt + dialog, text));

    /// <summary>Logs in and lets the lobby's room lists and prices arrive.</summary>
    static void Lobby(string name)
    {
        Flow.Login(name);
        // 300 ms lets the room lists and prices requested after login arrive.
        Flow.Do("wait 300");
    }

    /// <summary>
    /// Reads the account under the server's lock, as the tests do whenever they touch server state.
    /// </summary>
    static Account Player(string name) { lock (Flow.Server) return Flow.Server.Accounts.Find(a => a.Name == name); }

    /// <summary>Waits for the player's seat on the server and the room screen showing that room; gives its id.</summary>
    static string InRoom(string name)
    {
        // The account's Room is set once the server has seated it.
        Assert.True(Flow.Until(() => Player(name).Room != null), "no room on the server");
        string id = Player(name).Room.Id.ToString();
        // The label shows the id in quotes, so the check matches the whole id and not just a
        // prefix of a longer one.
        Assert.True(Flow.Until(() => Flow.Find(Room + "roomdIdLabel") != null && Flow.Shows(Room + "roomdIdLabel", "\"" + id + "\"")), "no room screen");
        return id;
    }

    static void Keypad(string digits)
    {
        // Each digit goes through onClickNumble, as the on-screen keypad sends it.
        foreach (char d in digits) Flow.Do("call " + L + " onClickNumble " + d);
    }

    [Fact]
    public void C1NoticeScrollsThenTheDefaultReturns()
    {
        Lobby("lbc1user");
        // The head texture's name ends in the player's sex.
        Assert.True(Flow.Shows(Lb + "headTexture", "touxiang_" + com.spring.paohuzi.socket.Game.game.myPlayer.Sex));
        Flow.Server.Say("c1 notice");
        // The pushed notice may take up to 12 s to reach the label; within 9 s more the label
        // returns to the default notice.
        Assert.True(Flow.Until(() => Flow.Shows(Lb + "messageLabel", "c1 notice"), 12000), "notice not scrolled");
        Assert.True(Flow.Until(() => Flow.Shows(Lb + "messageLabel", "严禁任何形式的赌博行为"), 9000), "default notice not back");
    }

    [Fact]
    public void C2CreateDialogShowsThePriceTable()
    {
        Lobby("lbc2user");
        Flow.Do("call " + L + " openCreateRoom");
        string shown = Flow.Do("show " + Lb + "createRoomdOb");
        int i = 0;
        // For each round count in ascending order three labels follow: rounds, price, rounds
        // again; i runs on across entries, so two price entries check mangoList_0 through
        // mangoList_5.
        foreach (int rounds in Flow.Server.Prices.Keys.Cast<int>().OrderBy(k => k))
            foreach (object text in new object[] { rounds + "局", Flow.Server.Prices[rounds], rounds + "局" })
                Assert.Contains("mangoList_" + i++ + " [UILabel text=\"" + text + "\"]", shown);
    }

    [Fact]
    public void C3OptionsAreSentAndComeBackAfterARestart()
    {
        Lobby("lbc3user");
        // The spades click flips the stored value, so the expected state is the opposite of
        // MyTools.threeFirst before it.
        bool spades = !MyTools.threeFirst;
        foreach (string c in new[] { "onClickRoomCount 20", "onClickRoomCardCount 15", "onClickBombCount 1", "onClickFirstSpades" })
            Flow.Do("call " + L + " " + c);
        // A restart: the lobby and the create dialog read the stored options again.
        Flow.Do("call " + L + " Awake");
        // Reopening the dialog and running its Start reads the stored options back into the
        // toggles.
        Flow.Do("call " + L + " openCreateRoom");
        Flow.Do("call " + Lb + "createRoomdOb Start");
        string shown = Flow.Do("show " + Lb + "createRoomdOb");
        // The chosen 20 rounds, 15 cards and 1 bomb are each expected at index 1 of their lists.
        foreach (string on in new[] { "roomCountList_1", "cardCountList_1", "bombCountList_1" })
            Assert.Contains(on + " [UIToggle value=true]", shown);
        Assert.Contains("toggleThree [UIToggle value=" + (spades ? "true" : "false") + "]", shown);

        Flow.Do("call " + L + " createShareRoom");
        int id = int.Parse(InRoom("lbc3user"));
        Room room;
        lock (Flow.Server) room = Flow.Server.Rooms[id];
        // The server room holds the sent options; StartCard is 2 with spades first and -1
        // otherwise.
        Assert.Equal((20, 15, 1, spades ? 2 : -1), (room.Rounds, room.CardsPerHand,
            room.Options[(byte)ParameterCode.Killcardcount], room.Options[(byte)ParameterCode.StartCard]));
    }

    [Fact]
    public void C4CreateShowsTheRoomAndItsFirstGame()
    {
        Lobby("lbc4user");
        // Money is read before creating, so the charge can be checked.
        long money = Player("lbc4user").Money;
        Flow.Do("call " + L + " openCreateRoom");
        Flow.Do("call " + L + " onClickRoomCount 10");
        Flow.Do("call " + L + " createShareRoom");
        // A room id is six digits without a leading zero.
        Assert.Matches("^[1-9][0-9]{5}$", InRoom("lbc4user"));
        // Creating is charged the price of the chosen 10 rounds.
        Assert.Equal(money - (int)Flow.Server.Prices[10], Player("lbc4user").Money);
    }

    [Fact]
    public void C4WithoutEnoughMangoOffersTheShop()
    {
        Lobby("lbc4poor");
        // With no money, creating raises the top-up prompt instead of a room.
        lock (Flow.Server) Player("lbc4poor").Money = 0;
        Flow.Do("call " + L + " openCreateRoom");
        Flow.Do("call " + L + " createShareRoom");
        Assert.True(Prompted("ChoosePrompt", "芒果不够是否充值？"));
        Flow.Do("click " + Prompt + "ChoosePrompt/YesButton");
        // Yes opens the code dialog, not a room; it is closed at the end.
        Assert.NotNull(Flow.Find(Lb + "codeDialog"));
        Assert.Null(Flow.Find(Flow.Panels + "GameRoom"));
        Flow.Do("click " + Lb + "codeDialog/CloseButton");
    }

    [Fact]
    public void C5KeypadJoinsAtTheSixthDigit()
    {
        Bot bot = new Bot("lbc5owner");
        string id = bot.Ask(OperationCode.CreateShareRoom, ParameterCode.Count, 10, ParameterCode.GameProperties, "{}").Parameters[(byte)ParameterCode.ActorNr].ToString();
        Lobby("lbc5user");
        Flow.Do("call " + L + " openJoinRoom");
        // Digits cleared with clearNumbleAll leave nothing in the code.
        Keypad("98");
        Flow.Do("call " + L + " clearNumbleAll");
        // Four digits and a wrong fifth; clearNumbleOne drops only the last before the right
        // fifth.
        Keypad(id.Substring(0, 4) + "7");
        Flow.Do("call " + L + " clearNumbleOne");
        Keypad(id.Substring(4, 1));
        // Five digits show in the label and no loading mark appears, so no join goes out before
        // the sixth.
        Assert.True(Flow.Shows(Lb + "joinRoomdOb/roomdIDLabel", "text=\"" + id.Substring(0, 5) + "\""));
        Flow.Do("wait 200");
        Assert.Null(Flow.Find(Lb + "lodingOb"));
        Keypad(id.Substring(5));
        Assert.Equal(id, InRoom("lbc5user"));
    }

    [Theory]
    [InlineData(false, "加入的房间不存在")]
    [InlineData(true, "加入的房间人数已满")]
    public void C5JoinRefusalIsToldAndClearsTheKeypad(bool full, string text)
    {
        // For the full case the owner and two joiners fill the room before the client tries.
        var bots = Enumerable.Range(0, full ? 3 : 1).Select(i => new Bot("lbc5full" + full + i)).ToList();
        string id = bots[0].Ask(OperationCode.CreateShareRoom, ParameterCode.Count, 10, ParameterCode.GameProperties, "{}").Parameters[(byte)ParameterCode.ActorNr].ToString();
        foreach (Bot b in bots.Skip(1)) b.Ask(OperationCode.JoinShareRoom, ParameterCode.ItemId, int.Parse(id));
        // For the missing case a code that differs from the room's is derived: 123456 % 900000 +
        // 100001 is 223457, and 950000 gives 150001.
        if (!full) id = (int.Parse(id) % 900000 + 100001).ToString();
        Lobby("lbc5refused" + full);
        Flow.Do("call " + L + " openJoinRoom");
        Keypad(id);
        Assert.True(Prompted("CommonPrompt", text));
        // The refusal closes the join dialog; reopened, it shows an empty code.
        Assert.Null(Flow.Find(Lb + "joinRoomdOb"));
        Flow.Do("click " + Prompt + "CommonPrompt/OkButton");
        Flow.Do("call " + L + " openJoinRoom");
        Assert.True(Flow.Shows(Lb + "joinRoomdOb/roomdIDLabel", "text=\"\""));
    }

    [Fact]
    public void RoomButtonTakesTheOwnerBackToHisRoom()
    {
        Lobby("lbc6owner");
        // No room button before the player owns a room.
        Assert.Null(Flow.Find(Lb + "roomButtonOb"));
        Flow.Do("call " + L + " openCreateRoom");
        Flow.Do("call " + L + " createShareRoom");
        string id = InRoom("lbc6owner");
        Flow.Do("call " + Flow.Panels + "GameRoom/RoomPanel exitRoom");
        // After leaving, the lobby shows the room button, and opening create goes back to the same
        // room rather than a new one.
        Assert.True(Flow.Until(() => Flow.Find(Lb + "roomButtonOb") != null), "no room button");
        Flow.Do("call " + L + " openCreateRoom");
        Assert.Equal(id, InRoom("lbc6owner"));
    }

    /// <summary>A row of a finished match (SharePlayerData.getShareLog's keys).</summary>
    static Hashtable Row(int room, Account a, string day, int win, int total, int score, int seq) => new Hashtable
    {
        { (byte)0, room }, { (byte)1, a.Id }, { (byte)2, a.NickName }, { (byte)3, day }, { (byte)4, 0 }, { (byte)5, 0 }, { (byte)6, win },
        { (byte)7, total }, { (byte)8, score }, { (byte)9, seq }, { (byte)10, 0 }, { (byte)11, 0 }, { (byte)12, 0 }, { (byte)13, 1 }, { (byte)14, 0 }
    };

    /// <summary>A player's line of one round (SharePlayerData.getShareLogDetail's keys).</summary>
    static Hashtable Round(int room, Account a, byte round, int score) => new Hashtable
    {
        { (byte)0, room }, { (byte)1, a.Id }, { (byte)2, a.NickName }, { (byte)3, "" }, { (byte)4, score }, { (byte)5, score },
        { (byte)6, (byte)(score > 0 ? 1 : 2) }, { (byte)7, round }, { (byte)8, 0 }, { (byte)9, 0 }, { (byte)10, 0 }
    };

    [Fact]
    public void C7C8RecordsListMatchesByDayAndARowListsItsRounds()
    {
        // The finished matches are written here as the room writes them at game over.
        new Bot("lbc7other");
        Lobby("lbc7user");
        Account me = Player("lbc7user"), other = Player("lbc7other");
        lock (Flow.Server)
        {
            // Sequence ids start from the current log count plus 1000; newer gets the next id and
            // its later day.
            int seq = Flow.Server.Logs.Count + 1000;
            var older = new ShareLog { SeqId = seq, RoomId = 111111 };
            older.Rows.AddRange(new[] { Row(111111, me, "12-13", 1, 2, 5, seq), Row(111111, other, "12-13", 1, 2, -5, seq) });
            var newer = new ShareLog { SeqId = seq + 1, RoomId = 222222 };
            newer.Rows.AddRange(new[] { Row(222222, me, "12-14", 2, 2, 7, seq + 1), Row(222222, other, "12-14", 0, 2, -7, seq + 1) });
            newer.Details.AddRange(new[] { Round(222222, me, 1, 3), Round(222222, other, 1, -3), Round(222222, me, 2, 4), Round(222222, other, 2, -4) });
            Flow.Server.Logs.AddRange(new[] { older, newer });
        }
        Flow.Do("call " + L + " OpenRecordPanel_1");
        string p1 = Lb + "recordPanel_1/";
        Assert.True(Flow.Until(() => Flow.Find(p1 + "day0/view/transformList_0/RecordPrefab1(Clone)") != null), "no records");
        string shown = Flow.Do("show " + Lb + "recordPanel_1");
        // The later day 12-14 is listed first, with the user's score 7 and room 222222.
        Assert.Contains("timeLables_0 [UILabel text=\"12-14\"]", shown);
        Assert.Contains("timeLables_1 [UILabel text=\"12-13\"]", shown);
        Assert.Contains("scoreLables_0 [UILabel text=\"7\"]", shown);
        Assert.Contains("roomdIDLabel [UILabel text=\"222222\"]", shown);

        // Opening a row's details replaces the list with recordPanel_2, which shows one round
        // label for each stored round.
        Flow.Do("call " + p1 + "day0/view/transformList_0/RecordPrefab1(Clone) OnClickDetails");
        Assert.True(Flow.Until(() => Flow.Find(Lb + "recordPanel_2") != null), "no details");
        shown = Flow.Do("show " + Lb + "recordPanel_2");
        Assert.Contains("roundLabel [UILabel text=\"第\\n1\\n局\"]", shown);
        Assert.Contains("roundLabel [UILabel text=\"第\\n2\\n局\"]", shown);
        Assert.Null(Flow.Find(Lb + "recordPanel_1"));
    }

    [Fact]
    public void C7AFourthDayLeavesTheThirdDaysSectionAlone()
    {
        Lobby("lbc7days");
        Account me = Player("lbc7days");
        lock (Flow.Server)
        {
            int seq = Flow.Server.Logs.Count + 2000;
            // Four matches, one per day from 12-10 to 12-13, with scores 1 to 4.
            for (int d = 0; d < 4; d++)
            {
                var log = new ShareLog { SeqId = seq + d, RoomId = 333330 + d };
                log.Rows.Add(Row(333330 + d, me, "12-1" + d, 1, 1, d + 1, seq + d));
                Flow.Server.Logs.Add(log);
            }
        }
        Flow.Do("call " + L + " OpenRecordPanel_1");
        Assert.True(Flow.Until(() => Flow.Find(Lb + "recordPanel_1") != null && Flow.Shows(Lb + "recordPanel_1", "12-13")), "no records");
        string shown = Flow.Do("show " + Lb + "recordPanel_1");
        // Newest first, so the third section holds 12-11 with score 2 and its single row; the
        // fourth day does not spill into it.
        Assert.Contains("timeLables_2 [UILabel text=\"12-11\"]", shown);
        var days = UnityEngine.GameObject.Find(Lb + "recordPanel_1").GetComponent<com.spring.paohuzi.RecordPanel>();
        Assert.Equal(("2", 1), (days.scoreLables[2].text, days.transformList[2].childCount));
    }

    [Fact]
    public void C9C10InvitationCodeIsBoundOnceThenTheShopOpens()
    {
        Bot agent = new Bot("lbc9agent");
        Lobby("lbc9user");
        long money = Player("lbc9user").Money;
        Flow.Do("call " + L + " goShop");
        // The code dialog opens first, holding the player's own code.
        Assert.True(Flow.Shows(Lb + "codeDialog/codeInput", "value=\"" + Player("lbc9user").MyCode + "\""));
        Flow.Do("type " + Lb + "codeDialog/codeInput ");
        // An empty code sends nothing, so no loading mark appears.
        Flow.Do("call " + L + " setAgentCode");
        Assert.Null(Flow.Find(Lb + "lodingOb"));
        Flow.Do("type " + Lb + "codeDialog/codeInput 99");
        Flow.Do("call " + L + " setAgentCode");
        Assert.True(Prompted("CommonPrompt", "无效的邀请码。"));
        // The agent bot's id serves as a valid invitation code.
        Flow.Do("type " + Lb + "codeDialog/codeInput " + agent.Id);
        Flow.Do("call " + L + " setAgentCode");
        Assert.True(Prompted("CommonPrompt", "邀请码绑定成功。"));
        // Binding adds 10 to the money shown.
        Assert.True(Flow.Until(() => Flow.Shows(Lb + "moneyLabel", "\"" + (money + 10) + "\"")));
        Flow.Do("click " + Prompt + "CommonPrompt/OkButton");
        Flow.Do("click " + Lb + "codeDialog/CloseButton");
        // Once bound, goShop opens the shop directly and the code dialog stays closed.
        Flow.Do("call " + L + " goShop");
        Assert.NotNull(Flow.Find(Flow.Panels + "ShopPanel"));
        Assert.Null(Flow.Find(Lb + "codeDialog"));
        Flow.Find(Flow.Panels + "ShopPanel").SetActive(false);
    }

    [Fact]
    public void C12ContactSendsTheMessageOnlyWithAContact()
    {
        Lobby("lbc12user");
        string c = Lb + "ContactPanel/";
        Flow.Do("click " + Lb + "contactButton");
        Flow.Do("type " + c + "bodyInput cannot join");
        Flow.Do("type " + c + "contactInput ab");
        // A two-letter contact is refused without any popup.
        Flow.Do("click " + c + "SendButton");
        Assert.Null(Flow.Find(Prompt + "CommonPrompt"));
        Flow.Do("type " + c + "contactInput 13800001111");
        // A phone-length contact is accepted: the success popup shows and the contact field is
        // emptied.
        Flow.Do("click " + c + "SendButton");
        Assert.True(Prompted("CommonPrompt", "留言已提交"));
        Assert.True(Flow.Shows(c + "contactInput/Label", "text=\"\""));
        Flow.Do("click " + Prompt + "CommonPrompt/OkButton");
        Flow.Do("click " + c + "CloseButton");
    }
}
