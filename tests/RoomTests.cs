/*
 * Plays a room table end to end. The client creates a room from the lobby, bots join and act over
 * the wire, and the server's Room object is reached in-process to fix the deal and to read whose
 * turn it is. Open sets up each test and stores the room and bots in fields that Seat, Act and
 * HandToBotA use afterward, so it must run first. Play and Card act on the client's RoomPanel by
 * path, while Act waits for the server's turn before the bot sends. Assertions read labels and
 * objects under the panel's paths.
 */
extern alias srv;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using ALMETRA.Operations;
using com.spring.paodekuai;
using com.spring.paodekuai.prefab;
using com.spring.paohuzi.socket;
using ExitGames.Client.Photon;
using srv::Server;
using UnityEngine;
using Xunit;

// The room table (jobs D and B3): the client on RoomPanel, the server stand-in in-process, two bots on the wire.
public class RoomTests
{
    const string P = Flow.Panels + "GameRoom/RoomPanel", R = P + "/";
    // A stacked deck, 16 cards a seat. The client (seat 1): ♠3, 4, 5, 7, 8, 10, pairs of 9, J, Q, K, A.
    // Bot A (seat 2, after the client): four 6s, the straight 9..A, three 3s with 7 and 8, ♠2. Bot B: the rest.
    static readonly byte[] Mine = { 2, 16, 4, 6, 7, 21, 34, 22, 10, 23, 11, 24, 12, 25, 0, 13 };
    static readonly byte[] Six = { 5, 18, 31, 44 }, NineToA = { 47, 35, 36, 37, 38, 26 }, Threes = { 15, 28, 41, 32, 33 };
    /// <summary>
    /// 4 + 6 + 5 + 1 = 16 cards, a full seat; card 1 is the one HandToBotA plays last.
    /// </summary>
    static readonly byte[] BotA = Six.Concat(NineToA).Concat(Threes).Append((byte)1).ToArray();

    /// <summary>
    /// Found by path on each read, so it follows the panel even after the client leaves and
    /// re-enters.
    /// </summary>
    static RoomPanel Panel => Flow.Find(P).GetComponent<RoomPanel>();
    /// <summary>
    /// The ids of the client's raised cards, sorted so tests can compare them to fixed lists.
    /// </summary>
    static List<int> Picked => Panel.myPlayer.playCardList.Select(c => c.id).OrderBy(i => i).ToList();

    /// <summary>
    /// Set by Open; a and b stay null when fewer bots are seated.
    /// </summary>
    Room room;
    Bot a, b;

    /// <summary>
    /// The client logs in and creates a 10-round room of 16 cards (♠3 first) from the lobby; with n bots, they join
    /// (seats 2, 3); with deal, all are ready and the hand is dealt from the stacked deck, the client to lead.
    /// </summary>
    void Open(int n = 2, bool deal = true, [CallerMemberName] string name = "")
    {
        Flow.Login(name);
        // At least three room prices must have arrived, and no room creation can be under way,
        // before the create buttons are pressed.
        Assert.True(Flow.Until(() => Game.game.roomdDataKeys.Count >= 3 && Game.game.createRoomdId == 0), "no prices");
        foreach (string c in new[] { "openCreateRoom", "onClickRoomCount 10", "onClickRoomCardCount 16", "createShareRoom" })
            Flow.Do("call " + Flow.Panels + "GameLobbyPanel " + c);
        Assert.True(Flow.Until(() => Flow.Find(R + "readyButton") != null), "no room");
        lock (Flow.Server) room = Flow.Server.Rooms[Game.game.shareRoomdId];
        // StartCard 2 makes the holder of card id 2 lead; D6 shows that card as the ♠3.
        room.Options[(byte)ParameterCode.StartCard] = 2;
        // Mine comes first, then BotA, then the remaining ids in order, with four ids left out: 52
        // − 16 − 16 − 4 = 16 cards for Bot B. Dealt in seat order, this puts Mine at seat 1 and
        // BotA at seat 2.
        room.Deck = Mine.Concat(BotA).Concat(Enumerable.Range(0, 52).Select(i => (byte)i)
            .Where(i => !Mine.Contains(i) && !BotA.Contains(i) && i != 14 && i != 27 && i != 39 && i != 40)).ToList();
        if (n > 0) Seat(a = new Bot(name + "A"));
        if (n > 1) Seat(b = new Bot(name + "B"));
        // With deal false the room stays waiting, with whichever bots were seated.
        if (!deal) return;
        Flow.Do("call " + P + " readyShareRoom");
        // The bots are asked directly here, so a deal needs both of them (n = 2).
        a.Ask(OperationCode.ReadyShareRoom);
        b.Ask(OperationCode.ReadyShareRoom);
        // Up to 10 s is allowed for the deal to bring the panel to the playing state.
        Assert.True(Flow.Until(() => Panel.curState == RoomPanel.STATE_ROUND_PLAYERING, 10000), "no deal");
    }

    void Seat(Bot bot)
    {
        Assert.Equal(0, bot.Ask(OperationCode.JoinShareRoom, ParameterCode.ItemId, room.Id).ReturnCode);
        // Seat waits until the client's panel lists the bot, so later asserts see it seated.
        Assert.True(Flow.Until(() => Panel.playerDict.ContainsKey(bot.Id)));
    }

    /// <summary>The path of the client's hand card with that id.</summary>
    static string Card(int id)
    {
        // Searches the hand grid for the child whose card has this id; the path uses that child's
        // current name.
        Transform grid = Panel.roomUi.cardGrid;
        for (int i = 0; i < grid.childCount; i++)
            if (grid.GetChild(i).GetComponent<CardSprite>().card.id == id) return R + "cardGrid/" + grid.GetChild(i).name;
        // Also reached when the card has already been played.
        throw new ArgumentException("no card " + id);
    }

    /// <summary>Taps the cards, then plays (buttonPay); gives the prompt label's text when shown.</summary>
    static string Play(params int[] ids)
    {
        // Any card still raised is lowered first, so only the given ids are played.
        Flow.Do("call " + P + " buttonReelect");
        foreach (int id in ids) Flow.Do("click " + Card(id));
        Flow.Do("call " + P + " buttonPay");
        Flow.Do("wait 200");
        // After 200 ms, a refusal shows on promptLabel; a null result means no label was shown,
        // which the tests take as the play being accepted.
        return Flow.Find(R + "promptLabel")?.GetComponent<UILabel>().text;
    }

    /// <summary>The bot acts when its turn has come: cards to play (Play to lead, Contact to follow) or none to pass.</summary>
    void Act(Bot bot, bool lead, params byte[] cards)
    {
        // The server's Turn is read, not the client's, so the bot sends only once the server
        // expects it; Turn can be null between hands.
        Assert.True(Flow.Until(() => room.Turn?.Id == bot.Id), "not the bot's turn");
        // An empty cards array with Contact is a pass.
        Assert.Equal(0, bot.Ask(lead ? OperationCode.Play : OperationCode.Contact, ParameterCode.CardCodes, cards).ReturnCode);
    }

    /// <summary>The client leads ♠3; bot A bombs, leads the straight and the triple (one card left), then its ♠2;
    /// bot B and the client (automatically, nothing beats) pass.</summary>
    void HandToBotA()
    {
        Assert.Null(Play(2));
        // After the ♠3, bot A answers with its four 6s.
        Act(a, false, Six);
        foreach (byte[] lead in new[] { NineToA, Threes, new byte[] { 1 } })
        {
            // In each loop, B passes and the client passes on its own before A leads again; after
            // card 1, A's 16 cards are all played and the result frame shows.
            Act(b, false);
            Act(a, true, lead);
        }
        Assert.True(Flow.Until(() => Flow.Find(R + "balanceFrameOb") != null));
    }

    [Fact]
    public void D1_EnterShowsRulesRoomAndRound()
    {
        Open(0, false);
        Assert.True(Flow.Shows(R + "helpLabel", "十六手牌"));
        Assert.True(Flow.Shows(R + "roomdIdLabel", room.Id.ToString()));
        // A new room shows round 1 of the 10 rounds chosen.
        Assert.True(Flow.Shows(R + "roomdCountLabel", "第1/10局"));
        Assert.NotNull(Flow.Find(R + "dissolutionButton"));
    }

    [Fact]
    public void D2_JoinsLeavesAndDropsShowOnTheSeats()
    {
        Open(1, false);
        // Open names each bot after the test with A or B added.
        Assert.True(Flow.Shows(R + "downFrame/nameLabel", "D2_JoinsLeavesAndDropsShowOnTheSeatsA"));
        a.Ask(OperationCode.Leave);
        // A tail of the bot's name is enough to tell that its seat has emptied.
        Assert.True(Flow.Until(() => !Flow.Shows(R + "downFrame/nameLabel", "SeatsA")));
        Seat(b = new Bot("D2drop"));
        // Closing the bot's server session drops it without a Leave, so its seat shows as offline
        // rather than empty.
        lock (Flow.Server) Flow.Server.Accounts.Find(x => x.Id == b.Id).Session.Close();
        Assert.True(Flow.Until(() => Flow.Shows(R + "downFrame/playerStateLabel", "离线")));
    }

    [Fact]
    public void D2_ASeatFrameLeavesItsEarlierPlayer()
    {
        Open(0, false);
        var frame = Panel.roomUi.myFrame;
        var first = new com.spring.paohuzi.domain.PlayerData { NickName = "D2first" };
        // The frame is given one player, then another, then cleared; after the first player
        // broadcasts, it must not show the second player's name.
        frame.Init(first);
        frame.Init(new com.spring.paohuzi.domain.PlayerData { NickName = "D2second" });
        frame.clear();
        first.broadcast();
        Assert.False(Flow.Shows(R + "myFrame/nameLabel", "D2second"));
    }

    [Fact]
    public void D3_ReadyMarksTheSeat()
    {
        Open(1, false);
        Flow.Do("call " + P + " readyShareRoom");
        // Readying marks the client's own frame, hides the ready button and leaves the invite
        // button in place.
        Assert.True(Flow.Until(() => Flow.Find(R + "myFrame/readySprite") != null));
        Assert.Null(Flow.Find(R + "readyButton"));
        Assert.NotNull(Flow.Find(R + "invitationButton"));
    }

    [Fact]
    public void D6_AllReadyDealsSixteenAndSpadeThreeLeads()
    {
        Open();
        Assert.Equal(16, Panel.roomUi.cardGrid.childCount);
        Assert.Equal(Mine.OrderBy(i => i), Panel.myPlayer.cardList.Select(c => (byte)c.id).OrderBy(i => i));
        // Card(2) shows both the 3 sprite and the spade; the play buttons and the clock show
        // because the client leads.
        Assert.True(Flow.Shows(Card(2), "upNumber [UISprite spriteName=\"3b\"]") && Flow.Shows(Card(2), "heitao"));
        Assert.NotNull(Flow.Find(R + "buttonGridPlay"));
        Assert.NotNull(Flow.Find(R + "myFrame/clockOb"));
    }

    [Fact]
    public void D7_TapRaisesAndLowersACard()
    {
        Open();
        Flow.Do("click " + Card(16));
        Assert.Equal(new[] { 16 }, Picked);
        // A raised card sits at a local y of 20.
        Assert.Equal(20, UnityEngine.GameObject.Find(Card(16)).transform.localPosition.y);
        Flow.Do("click " + Card(16));
        Assert.Empty(Picked);
    }

    [Fact]
    public void D8_SwipeSelectsThePairUnderIt()
    {
        Open();
        // Dragging from one card to the other raises both; ids 21 and 34 form one of the client's
        // pairs.
        Flow.Do("drag " + Card(21) + " " + Card(34));
        Flow.Do("wait 100");
        Assert.Equal(new[] { 21, 34 }, Picked);
    }

    [Fact]
    public void D9_ReselectLowersEveryCard()
    {
        Open();
        Flow.Do("click " + Card(2));
        Flow.Do("click " + Card(0));
        Flow.Do("call " + P + " buttonReelect");
        Assert.Empty(Picked);
    }

    [Fact]
    public void D10_HintCyclesPlaysThatBeatTheTable()
    {
        Open();
        Assert.Null(Play(2));
        // A answers the ♠3 with card 32 and B passes, so the client must beat a single.
        Act(a, false, 32);
        Act(b, false);
        Assert.True(Flow.Until(() => Flow.Find(R + "buttonGridPlay") != null));
        var seen = new HashSet<int>();
        for (int i = 0; i < 3; i++)
        {
            // Each press of buttonPress raises one single card whose number is above 4, and three
            // presses give three different cards.
            Flow.Do("call " + P + " buttonPress");
            Assert.Single(Picked);
            Assert.True(new com.spring.paodekuai.card.Card(Picked[0]).number > 4);
            seen.Add(Picked[0]);
        }
        Assert.Equal(3, seen.Count);
    }

    [Fact]
    public void D11_PlaysAreCheckedHereAndOnTheServer()
    {
        Open();
        // Leading without the ♠3 is refused, and so is a two-card lead that includes it.
        Assert.Equal("牌组中没有黑桃3", Play(0));
        Assert.Equal("出牌不符合规则", Play(2, 16));
        Assert.Null(Play(2));
        Act(a, false, 32);
        Act(b, false);
        Assert.True(Flow.Until(() => Flow.Find(R + "buttonGridPlay") != null));
        // Against A's single, a pair is refused for its type, card 4 is refused as too low, and
        // card 21 is accepted.
        Assert.Equal("牌型错误", Play(21, 34));
        Assert.Equal("牌小了", Play(4));
        Assert.Null(Play(21));
        // The turn moves to A, the seat after the client.
        Assert.Equal(a.Id, room.Turn.Id);
    }

    [Fact]
    public void D12_NothingBeatsSoTheClientPasses()
    {
        Open();
        Assert.Null(Play(2));
        Act(a, false, 1);
        Act(b, false);
        // After A's card 1, B passes and the client, which holds nothing higher, passes on its
        // own; the turn coming back to A within 3 s shows this.
        Assert.True(Flow.Until(() => room.Turn.Id == a.Id, 3000), "no automatic pass");
        Assert.True(Flow.Until(() => Flow.Find(R + "myFrame/passSprite") != null));
    }

    [Fact]
    public void D13_OthersPlaysPassesAlarmAndBombMoneyShow()
    {
        Open();
        Assert.Null(Play(2));
        Act(a, false, Six);
        // The bomb's money shows on A's frame as +20.
        Assert.True(Flow.Until(() => Flow.Shows(R + "downFrame/addLabelScore", "+20")));
        Assert.True(Flow.Shows(R + "playCardTransforms_1", "6b-s"));
        Act(b, false);
        Assert.True(Flow.Until(() => Flow.Find(R + "upFrame/passSprite") != null));
        Act(a, true, NineToA);
        Act(b, false);
        Act(a, true, Threes);
        // After the triple, A holds 16 − 4 − 6 − 5 = 1 card, which lights the alarm.
        Assert.True(Flow.Until(() => Flow.Find(R + "downFrame/alarmLamp") != null));
    }

    [Fact]
    public void D14_RoundResultHasARowForEachPlayer()
    {
        Open();
        HandToBotA();
        Assert.NotNull(Flow.Find(R + "balanceFrameOb/failure"));
        // The client has 15 cards left after its ♠3 and B has all 16; A's +47 equals the 15 + 32
        // the other two lose.
        Assert.True(Flow.Shows(R + "balanceFrameOb/balanceFrameList_0", "15张") && Flow.Shows(R + "balanceFrameOb/balanceFrameList_0", "积分-15"));
        Assert.True(Flow.Shows(R + "balanceFrameOb/balanceFrameList_1", "积分+47"));
        Assert.True(Flow.Shows(R + "balanceFrameOb/balanceFrameList_2", "16张") && Flow.Shows(R + "balanceFrameOb/balanceFrameList_2", "积分-32"));
        Assert.True(Flow.Until(() => Flow.Shows(R + "downFrame/MoneyLabel", "67")));
    }

    [Fact]
    public void D15_NextRoundDealsAgain()
    {
        Open();
        HandToBotA();
        Flow.Do("call " + P + " againEven");
        a.Ask(OperationCode.ReadyShareRoom);
        b.Ask(OperationCode.ReadyShareRoom);
        // The second deal waits, up to 8 s, for a full hand of 16, and A, which won the last hand,
        // leads.
        Assert.True(Flow.Until(() => Panel.curState == RoomPanel.STATE_ROUND_PLAYERING && Panel.roomUi.cardGrid.childCount == 16, 8000));
        Assert.True(Flow.Shows(R + "roomdCountLabel", "第2/10局"));
        Assert.Equal(a.Id, room.Turn.Id);
    }

    [Fact]
    public void D16_LastRoundEndsWithTheSummaryThenTheLobby()
    {
        Open();
        // With Remaining set to 1 this is the last round, so againEven brings the summary instead
        // of a deal.
        room.Remaining = 1;
        HandToBotA();
        Flow.Do("call " + P + " againEven");
        Assert.True(Flow.Until(() => Flow.Find(R + "recordOb/recordFrameList_2") != null));
        // The client's row shows one loss, and the summary holds one win.
        Assert.True(Flow.Shows(R + "recordOb/recordFrameList_0", "0胜1负") && Flow.Shows(R + "recordOb", "1胜0负"));
        Flow.Do("call " + P + " exit");
        Assert.NotNull(Flow.Find(Flow.Panels + "GameLobbyPanel"));
        // After exit, the server no longer has the room.
        Assert.False(Flow.Server.Rooms.ContainsKey(room.Id));
    }

    [Fact]
    public void D17_LeaveBeforeTheDeal()
    {
        Open(1, false);
        // seen counts the Leave events A has already received, so Event waits for the one that
        // exitRoom causes; that event carries the client's user id under ActorNr.
        int seen = a.Count(ExitGames.Client.Photon.Wire.Event, (byte)EventCode.Leave);
        Flow.Do("call " + P + " exitRoom");
        Assert.True(Flow.Until(() => Flow.Find(Flow.Panels + "GameLobbyPanel") != null));
        Assert.Equal(Game.game.myPlayer.UserId, Convert.ToInt32(a.Event(EventCode.Leave, seen).Parameters[(byte)ParameterCode.ActorNr]));
    }

    [Fact]
    public void D17_LeaveDuringAHandAndComeBackThroughTheLobby()
    {
        Open();
        Assert.Null(Play(2));
        Act(a, false, 32);
        Flow.Do("call " + P + " exitRoom");
        Assert.True(Flow.Until(() => Flow.Find(Flow.Panels + "GameLobbyPanel") != null));
        Flow.Do("call " + Flow.Panels + "GameLobbyPanel openJoinRoom");
        // The room id is entered digit by digit on the lobby's keypad.
        foreach (char d in room.Id.ToString()) Flow.Do("call " + Flow.Panels + "GameLobbyPanel onClickNumble " + d);
        // The client comes back to its hand of 15, one card having been played.
        Assert.True(Flow.Until(() => Flow.Find(R + "cardGrid") != null && Panel.roomUi.cardGrid.childCount == 15), "no hand");
        // A's last play still shows in its play area after the return.
        Assert.True(Flow.Shows(R + "playCardTransforms_1", "7b-s"));
        Assert.Null(Flow.Find(R + "readyButton"));
        Act(b, false);
        Assert.True(Flow.Until(() => Flow.Find(R + "buttonGridPlay") != null));
        Assert.Null(Play(21));
        Assert.True(Flow.Until(() => room.Turn.Id == a.Id));
    }

    [Fact]
    public void D17_ClearingTheRoomOnExitEmptiesThePlayAreas()
    {
        Open(0, false);
        // A bare child object is put in the first play area; clearExit must remove it within 1 s.
        new GameObject("card").transform.parent = Panel.roomUi.playCardTransforms[0];
        Panel.roomUi.clearExit();
        Assert.True(Flow.Until(() => Panel.roomUi.playCardTransforms[0].childCount == 0, 1000));
    }

    [Fact]
    public void D18_D19_ARefusalKeepsTheRoomAndAllAgreeingDissolvesIt()
    {
        Open();
        Flow.Do("call " + P + " closeShareRoom");
        Assert.True(Flow.Until(() => Flow.Shows(R + "dissolutionFrame/labelPlayerList_0", ":同意")), "no vote");
        // Code 1 agrees and code 2 refuses; one refusal ends the vote and keeps the room.
        a.Ask(OperationCode.CloseShareRoom, ParameterCode.Code, (byte)1);
        b.Ask(OperationCode.CloseShareRoom, ParameterCode.Code, (byte)2);
        Assert.True(Flow.Until(() => Flow.Find(R + "dissolutionFrame") == null), "still voting");
        Assert.True(Flow.Shows("UI Root/PopupsMessage", "不同意解散房间。"), "no refusal");
        Flow.Do("call " + P + " closeShareRoom");
        Assert.True(Flow.Until(() => Flow.Find(R + "dissolutionFrame") != null));
        a.Ask(OperationCode.CloseShareRoom, ParameterCode.Code, (byte)1);
        // When both bots agree, the room closes with a neutral result and the server drops it.
        b.Ask(OperationCode.CloseShareRoom, ParameterCode.Code, (byte)1);
        Assert.True(Flow.Until(() => Flow.Find(R + "balanceFrameOb/neutral") != null));
        Assert.False(Flow.Server.Rooms.ContainsKey(room.Id));
    }

    [Fact]
    public void D20_TheOwnerDissolvesBeforeTheDeal()
    {
        Open(1, false);
        Flow.Do("call " + P + " applyCloseRoome");
        Flow.Do("click UI Root/PromptPanel/ChoosePrompt/YesButton");
        Assert.True(Flow.Until(() => Flow.Shows("UI Root/PromptPanel/CommonPrompt", room.Id + "号房间已解散")));
        // Dissolving before a deal refunds the price of a 10-round room, Prices[10], which the
        // lobby then shows.
        Assert.True(Flow.Until(() => Game.game.backMoney > 0), "no refund came");
        Flow.Do("click UI Root/PromptPanel/CommonPrompt/OkButton");
        Assert.True(Flow.Until(() => Flow.Find(Flow.Panels + "GameLobbyPanel") != null));
        Assert.True(Flow.Until(() => Flow.Shows("UI Root/PopupsMessage", "返还" + Flow.Server.Prices[10] + "个芒果")), "no refund shown");
    }

    [Fact]
    public void D24_ShowIpGivesTheSeatsNameAndAddress()
    {
        Open(1, false);
        // Seat 1 here is the bot's seat; its address is the loopback address it connected from.
        Flow.Do("call " + P + " showIp 1");
        Assert.True(Flow.Shows(R + "IPFrame/IPLabel", "IP地址：127.0.0.1"));
        Assert.True(Flow.Shows(R + "IPFrame/IPLabelName", "ShowIpGivesTheSeatsNameAndAddressA"));
    }

    [Fact]
    public void D2_PauseShowsTheSeatBusyToTheOthers()
    {
        Open(1, false);
        int me = Panel.myPlayer.UserId;
        // The client's status in the latest relay that the other player got (-1 before any).
        int Status()
        {
            // Reads the client's entry from the last CustomStatus event that A received.
            int n = a.Count(Wire.Event, (byte)EventCode.CustomStatus);
            return n == 0 ? -1 : (int)((Hashtable)a.Event(EventCode.CustomStatus, n - 1).Parameters[(byte)ParameterCode.Data])[me];
        }
        Flow.Do("pause true");
        // The pause is undone in finally, so a failed assert does not leave the client paused.
        try { Assert.True(Flow.Until(() => Status() == 1), "not busy"); Flow.Do("wait 100"); }
        finally { Flow.Do("pause false"); }
        // After resuming, the client's status goes back from 1 to 0.
        Assert.True(Flow.Until(() => Status() == 0), "still busy");
    }

    [Fact]
    public void D25_ClockAndMusic()
    {
        Open(0, false);
        Flow.Do("wait 200");
        // The clock shows the local time as hours and minutes.
        Assert.True(Flow.Shows(R + "labelTime", DateTime.Now.ToString("HH:mm")));
        Assert.StartsWith("Audio/Music/Lobby_", MyTools.curMusicName);
    }

    [Fact]
    public void B3_ResumeReturnsToTheHandAndTheLastPlays()
    {
        Open();
        Assert.Null(Play(2));
        Act(a, false, 32);
        Flow.Logout();
        // Open logs in under the test's name, so logging in with the same name returns to that
        // account.
        Flow.Login(nameof(B3_ResumeReturnsToTheHandAndTheLastPlays));
        // The client goes straight back into the hand with 15 cards; both last plays show and its
        // seat is not marked offline.
        Assert.True(Flow.Until(() => Flow.Find(R + "cardGrid") != null && Panel.roomUi.cardGrid.childCount == 15));
        Assert.True(Flow.Shows(R + "playCardTransforms_0", "3b-s") && Flow.Shows(R + "playCardTransforms_1", "7b-s"));
        Assert.False(Flow.Shows(R + "downFrame/playerStateLabel", "离线"));
    }
}
