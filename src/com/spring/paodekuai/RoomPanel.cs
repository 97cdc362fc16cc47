/*
 * Runs one client's seat at a three-player card table. Unity lifecycle methods register Photon
 * operation and event handlers. Those handlers parse server data into PlayerData entries in
 * playerDict and request a new state by writing mNextState. Update applies that request once per
 * frame, then runs the per-frame work of the current state, such as dealing one card sprite per
 * frame or flipping them face up. The last non-empty play is recorded in playCardType,
 * playCardNumber and playCardCount, and isPlayCard and the hint search compare the local player's
 * choice against it. Seat order relative to the local player is kept in playerSedIds, so effects
 * and rules can refer to the next and previous player.
 */
using com.spring.paohuzi;
using com.spring.paohuzi.domain;
using com.spring.paohuzi.prefab;
using com.spring.paohuzi.socket;
using com.spring.paohuzi.units;
using com.spring.paodekuai.card;
using com.spring.paodekuai.prefab;
using com.spring.garnotix.units;
using com.spring;
using garnotix.units;
using ALMETRA.Operations;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;

namespace com.spring.paodekuai
{
    /// <summary>
    /// Needs roomUi assigned before OnEnable, because OnEnable immediately sets the background
    /// textures and the button states through it.
    /// </summary>
    public class RoomPanel : MonoBehaviour
    {
        /// <summary>
        /// Seat-relative user ids. Index 0 is the local player, set on entering STATE_ROUND_INIT.
        /// Index 1 is the player setSeat puts in the down frame (the next seat) and index 2 the one
        /// in the up frame. Entries stay 0 until set, so every playerDict lookup through index 1 or
        /// 2 relies on that player having joined.
        /// </summary>
        public int[] playerSedIds;
        public const int PLAY_ROUND_TIME = 60;
        /// <summary>
        /// Frame counter for the current state. Update zeroes it on every transition.
        /// STATE_START_DEAL uses it as the index of the next card to deal, STATE_OVER_DEAL to pick
        /// the next card to flip, and STATE_ROUND_OVER to delay the balance frame.
        /// </summary>
        public int time;
        public int roundTime;
        /// <summary>
        /// Number of plays so far in the current game, taken from the reconnect snapshot;
        /// eventGameAllInfoEvent replays only the entries numbered rounds-2 and rounds-1.
        /// </summary>
        public int rounds;
        /// <summary>
        /// Seconds left on the active player's turn. It is copied from the server on each deal,
        /// play and snapshot and handed to the clock frame.
        /// </summary>
        public int playTime;
        /// <summary>
        /// Shared timestamp. While a voice recording runs it is the recording's start time.
        /// Otherwise it is refreshed every frame while chat text is allowed, so the three-second
        /// cooldown in Update counts from the moment game.isTalkText went false.
        /// </summary>
        private float curTime;
        /// <summary>
        /// Round states in the order a game normally passes through them. Several checks compare
        /// against STATE_START_DEAL by value, where curState &lt; STATE_START_DEAL means no cards
        /// have been dealt yet, so the numbers must keep this order.
        /// </summary>
        public const int STATE_ROUND_INIT = 0;
        public const int STATE_ROUND_PREPARE = 1;
        public const int STATE_ROUND_WAIT = 2;
        public const int STATE_START_DEAL = 3;
        public const int STATE_OVER_DEAL = 4;
        public const int STATE_ROUND_START = 5;
        public const int STATE_ROUND_PLAYERING = 6;
        public const int STATE_ROUND_OVER = 7;
        public const int STATE_ROOMD_CLOSE = 8;
        public const int FPS_TIME = 60;
        /// <summary>
        /// mNextState is a one-shot request. Any handler or tween callback may write a state into
        /// it; Update applies it at the start of the next frame and then stores -1, meaning no
        /// change is pending. Starting at 0 makes the first Update enter STATE_ROUND_INIT.
        /// </summary>
        private int mCurState = 0;
        private int mNextState = 0;
        /// <summary>
        /// Only the length of this array is read, by initDeal, which makes one Card per entry with
        /// ids 0 through Length-1.
        /// </summary>
        public int[] dealCard = new int[] { 12, 10, 9, 19, 16, 6, 25, 15, 4, 24, 14, 1, 23, 13, 2, 11 };
        public int curState
        {
            get
            {
                return this.mCurState;
            }
        }
        public int nextState
        {
            get
            {
                return this.mNextState;
            }
        }
        public Game game;
        public PlayerData myPlayer;
        public RoomUI roomUi;
        public List<Card> cardListMain = new List<Card>();
        public List<GameObject> effectObList = new List<GameObject>();
        public List<GameObject> effectType = new List<GameObject>();
        /// <summary>
        /// Hint candidates for the current turn, from CardLogic.chooseCardAi. buttonPress walks
        /// through them using prompCardId as a cursor, and eventOutCard clears both on every play.
        /// </summary>
        public List<CardList> prompCard = new List<CardList>();
        public int prompCardId = 0;
        /// <summary>
        /// Pattern currently on the table, copied from the last non-empty play by refreshDesktop:
        /// its type, rank value and card count. While following, a new play must beat these. again
        /// resets all three to 0.
        /// </summary>
        public int playCardType = 0;
        public int playCardNumber = 0;
        public int playCardCount = 0;
        /// <summary>
        /// User id of the player whose turn it is. It is set by the deal, by every play's next-turn
        /// field and by the snapshot; the STATE_ROUND_PLAYERING entry uses it to decide whether to
        /// show the play buttons.
        /// </summary>
        public int bandId = 0;
        /// <summary>
        /// All players at the table keyed by user id, including the local player as the same
        /// myPlayer object. Handlers index it directly in several places, so ids read from the
        /// server must already be present there.
        /// </summary>
        public Dictionary<int, PlayerData> playerDict = new Dictionary<int, PlayerData>();
        /// <summary>
        /// Rebuilds cardListMain with one Card per dealCard entry, ids 0 through 15 for the current
        /// 16-entry array; any earlier contents are dropped first.
        /// </summary>
        public void initDeal()
        {
            cardListMain.Clear();
            for (int i = 0; i < dealCard.Length; i++)
            {
                Card card = new Card(i);
                cardListMain.Add(card);
            }
        }
        /// <summary>
        /// Set when STATE_ROUND_INIT rejoins the share room after a login. While it is true and the
        /// state is still STATE_ROUND_INIT, eventJoin discards the other players it knew and
        /// rebuilds the table from the join data.
        /// </summary>
        public bool isOnLine = false;
        /// <summary>
        /// Number of the lobby track in use; playMusiz advances it through 1 to 5 each time the
        /// music stops.
        /// </summary>
        public int curMusizId = 0;
        public int bombCount = 0;
        /// <summary>
        /// Card sprites touched during the current slide selection, in touch order; the first and
        /// the latest entries bound the selected range.
        /// </summary>
        public List<CardChecked> cardCheckedList = new List<CardChecked>();
        /// <summary>
        /// Set by loginCallback after a successful login, and acted on by Update in whichever state
        /// is current, which then rejoins the share room.
        /// </summary>
        public bool isReconnect = false;
        /// <summary>
        /// Rule text with [0] and [1] placeholders, which roomdText fills from the room's card
        /// count and bomb setting.
        /// </summary>
        private string helpTile = "有牌必打   不许放走\n[0]手牌   全关翻倍\n炸弹[1]   立刻结算";
        void Awake()
        {
            // Three slots, one per seat; the table never holds more than three players.
            playerSedIds = new int[3];
            game = Game.game;
            myPlayer = game.myPlayer;
            // Registers a callback on MySoundVolume that reloads both background textures from the
            // current background id and brightness. Changing the background in settings therefore
            // repaints this panel, using the same path OnEnable builds.
            com.spring.paohuzi.prefab.MySoundVolume.setAction = delegate
            {
                string bg = "Textures/BJ" + MyTools.backgroundId + "_" + MyTools.backgroundBright;
                roomUi.backGround0.mainTexture = Resources.Load(bg) as Texture;
                roomUi.backGround1.mainTexture = Resources.Load(bg) as Texture;
            };
        }

        /// <summary>
        /// Every listener added here has a matching removal in OnDisable. Keeping the two lists in
        /// step stops handlers from running on a hidden panel or being added twice when the panel
        /// is shown again. After registering, it resets the per-room state, requests
        /// STATE_ROUND_INIT and reports status 0 to the server.
        /// </summary>
        void OnEnable()
        {
            PhotonClient.addOpListener(OperationCode.Join, responseJoin);
            PhotonClient.addOpListener(OperationCode.Leave, responseLeave);
            PhotonClient.addOpListener(OperationCode.Play, responsePlay);
            // Contact replies are handled exactly like Play replies, so both hide or reopen the
            // play buttons.
            PhotonClient.addOpListener(OperationCode.Contact, responsePlay);
            PhotonClient.addOpListener(OperationCode.GetGameId, responseGetGameId);
            PhotonClient.addOpListener(OperationCode.GetShareLog, responseGetShareLog);
            PhotonClient.addOpListener(OperationCode.CloseShareRoom, responseCloseShareRoom);
            PhotonClient.addOpListener(OperationCode.LoginNew, loginCallback);
            PhotonClient.addOpListener(OperationCode.JoinShareRoom, joinShareRoomBack);
            PhotonClient.addEvtListener(EventCode.Leave, eventLeave);
            PhotonClient.addEvtListener(EventCode.Join, eventJoin);
            PhotonClient.addEvtListener(EventCode.Deal, eventDeal);
            PhotonClient.addEvtListener(EventCode.OutCard, eventOutCard);
            PhotonClient.addEvtListener(EventCode.GameOver, eventGameOver);
            PhotonClient.addEvtListener(EventCode.SenBombMoney, eventSenBombMoney);
            PhotonClient.addEvtListener(EventCode.GameAllInfoEvent, eventGameAllInfoEvent);
            PhotonClient.addEvtListener(EventCode.Chat, eventChat);
            PhotonClient.addEvtListener(EventCode.CustomStatus, CustomStatus);
            PhotonClient.addEvtListener(EventCode.ReadyShareRoom, EventReadyShareRoom);
            PhotonClient.addEvtListener(EventCode.CloseShareRoom, EventCloseShareRoom);
            PhotonClient.addEvtListener(EventCode.ShareRoomChanged, EventShareRoomChanged);
            PhotonClient.addEvtListener(EventCode.ApplyCloseRoome, EventApplyCloseRoome);
            PhotonClient.addEvtListener(EventCode.Disconnect, EventDisconnect);
            string bg = "Textures/BJ" + MyTools.backgroundId + "_" + MyTools.backgroundBright;
            roomUi.backGround0.mainTexture = Resources.Load(bg) as Texture;
            roomUi.backGround1.mainTexture = Resources.Load(bg) as Texture;
            leaveOrDissolution();
            string curMusicName = "Audio/Music/Lobby_" + curMusizId;
            // Only starts the lobby track when a different track is playing, so re-entering the
            // room does not restart music that is already right.
            if (MyTools.curMusicName != curMusicName)
            {
                MyTools.PlayMusic(curMusicName, false);
            }
            // The table is rebuilt from scratch on each enable; STATE_ROUND_INIT re-adds the local
            // player on the next frame.
            playerDict.Clear();
            mNextState = STATE_ROUND_INIT;
            isReconnect = false;
            isOnLine = false;
            isReady = false;
            GameClient.CustomStatus(0);
        }

        /// <summary>
        /// Set when the server announces the share room is closed. It stops STATE_ROUND_OVER from
        /// rejoining and makes againEven fetch the final share log instead of starting another
        /// game. OnDisable clears it.
        /// </summary>
        bool isCloseShareRoom = false;
        /// <summary>
        /// Undoes OnEnable's registrations and leaves the panel ready for the next room: UI
        /// overlays hidden, players dropped, score zeroed and all tweens stopped.
        /// </summary>
        void OnDisable()
        {
            PhotonClient.removeOpListener(OperationCode.Join, responseJoin);
            PhotonClient.removeOpListener(OperationCode.Leave, responseLeave);
            PhotonClient.removeOpListener(OperationCode.Play, responsePlay);
            PhotonClient.removeOpListener(OperationCode.Contact, responsePlay);
            PhotonClient.removeOpListener(OperationCode.GetGameId, responseGetGameId);
            PhotonClient.removeOpListener(OperationCode.GetShareLog, responseGetShareLog);
            PhotonClient.removeOpListener(OperationCode.CloseShareRoom, responseCloseShareRoom);
            PhotonClient.removeOpListener(OperationCode.LoginNew, loginCallback);
            PhotonClient.removeOpListener(OperationCode.JoinShareRoom, joinShareRoomBack);
            PhotonClient.removeEvtListener(EventCode.Leave, eventLeave);
            PhotonClient.removeEvtListener(EventCode.Join, eventJoin);
            PhotonClient.removeEvtListener(EventCode.Deal, eventDeal);
            PhotonClient.removeEvtListener(EventCode.OutCard, eventOutCard);
            PhotonClient.removeEvtListener(EventCode.GameOver, eventGameOver);
            PhotonClient.removeEvtListener(EventCode.SenBombMoney, eventSenBombMoney);
            PhotonClient.removeEvtListener(EventCode.GameAllInfoEvent, eventGameAllInfoEvent);
            PhotonClient.removeEvtListener(EventCode.Chat, eventChat);
            PhotonClient.removeEvtListener(EventCode.CustomStatus, CustomStatus);
            PhotonClient.removeEvtListener(EventCode.ReadyShareRoom, EventReadyShareRoom);
            PhotonClient.removeEvtListener(EventCode.CloseShareRoom, EventCloseShareRoom);
            PhotonClient.removeEvtListener(EventCode.ShareRoomChanged, EventShareRoomChanged);
            PhotonClient.removeEvtListener(EventCode.ApplyCloseRoome, EventApplyCloseRoome);
            PhotonClient.removeEvtListener(EventCode.Disconnect, EventDisconnect);
            isCloseShareRoom = false;
            // again writes STATE_ROUND_WAIT into mNextState, so the STATE_ROUND_INIT assignment
            // has to come after it to take effect.
            again();
            mNextState = STATE_ROUND_INIT;
            roomUi.clearExit();
            roomUi.loadingOb.SetActive(false);
            roomUi.recordOb.SetActive(false);
            roomUi.balanceFrameOb.SetActive(false);
            playerDict.Clear();
            myPlayer.Score = 0;
            game.isTalkText = false;
            // HOTween.Kill stops every running tween, including the first-card effect, whose
            // completion callbacks would otherwise still write mNextState after the panel has
            // closed.
            HOTween.Kill();
            PhotonClient.filterForCache();
            PhotonClient.setFilterCode(null, new EventCode[] { EventCode.Join });
            PopupsMessage.messagePopups.ClearLeisureObj();
        }

        /// <summary>
        /// Reports status 1 when the app goes to the background and 0 when it returns. On pause the
        /// outgoing queue is sent at once, because the client may not get another frame until it
        /// resumes.
        /// </summary>
        void OnApplicationPause(bool isPause)
        {
            if (isPause)
            {
                GameClient.CustomStatus(1);
                PhotonClient.SendOutgoingCommands();
            }
            else
            {
                GameClient.CustomStatus(0);
            }
        }

        /// <summary>
        /// Runs background music and the timer label, then voice recording and the chat cooldown.
        /// After that it applies any pending state request with its entry actions, and finally the
        /// per-frame work of the state now current.
        /// </summary>
        void Update()
        {
            playMusiz();
            roomUi.timerString();
            // Recording is capped at 10 seconds measured from curTime. Until then the fill shows
            // progress; for example, 4 seconds in gives a fill of 0.4.
            if (YayaPhoneInput.getInstance().isRecordAudio)
            {
                if (Time.time - curTime >= 10)
                {
                    stopRecord();
                }
                else
                {
                    roomUi.recordAudioSprite.fillAmount = (Time.time - curTime) / 10;
                }
            }
            else
            {
                // Chat text is re-enabled 3 seconds after game.isTalkText went false. While it is
                // true, curTime keeps following the clock so the wait starts from the moment it is
                // turned off.
                if (!game.isTalkText)
                {
                    if (Time.time - curTime >= 3)
                    {
                        game.isTalkText = true;
                    }
                }
                else
                {
                    curTime = Time.time;
                }
            }
            // A pending request (any value >= 0) is applied here, once. Setting mNextState to the
            // state already current re-runs that state's entry block.
            if (nextState >= 0)
            {
                switch (curState)
                {
                    case STATE_ROUND_INIT:
                        break;
                    case STATE_ROUND_PREPARE:
                        break;
                }
                time = 0;
                mCurState = nextState;
                // Cleared before the entry block runs, so a state that requests another one inside
                // its entry block (as STATE_ROUND_START does) is moved on by the next frame.
                mNextState = -1;
                switch (curState)
                {
                    case STATE_ROUND_INIT:
                        // Adds the local player only once, taking a saved room score when the
                        // server has sent one for this user id.
                        if (!playerDict.ContainsKey(myPlayer.UserId))
                        {
                            if (game.roomdScore != null && game.roomdScore.ContainsKey(myPlayer.UserId))
                            {
                                myPlayer.Score = game.roomdScore[myPlayer.UserId];
                            }
                            playerDict.Add(myPlayer.UserId, myPlayer);
                        }
                        playerSedIds[0] = myPlayer.UserId;
                        // A reconnect pending from outside the panel is sent now, and the ready
                        // and invitation buttons are hidden. Otherwise the ready button is offered
                        // and cached OutCard events are filtered through filterCode.
                        if (game.isReconnect)
                        {
                            GameClient.Reconnect();
                            game.isReconnect = false;
                            roomUi.invitationButton.SetActive(false);
                            roomUi.readyButton.SetActive(false);
                        }
                        else
                        {
                            roomUi.readyButton.SetActive(true);
                            PhotonClient.notifyCache(false);
                            PhotonClient.filterForCache();
                            PhotonClient.setFilterCode(filterCode, new EventCode[] { EventCode.OutCard });
                        }
                        roomUi.addMyframe(myPlayer.UserId);
                        roomUi.setInitPlayerFrame(myPlayer);
                        leaveOrDissolution();
                        roomdText();
                        break;
                    // Moves straight to play unless this is the first game and the local player
                    // holds the turn. In that case the move is left to the tween callbacks that
                    // addFirstCardEffect started on entering STATE_OVER_DEAL; both of its paths
                    // request STATE_ROUND_PLAYERING when they end.
                    case STATE_ROUND_START:
                        if (game.curGameCount != 1 || myPlayer.UserId != bandId)
                        {
                            tidy(myPlayer.cardList);
                            mNextState = STATE_ROUND_PLAYERING;
                        }
                        break;
                    case STATE_ROUND_WAIT:
                        leaveOrDissolution();
                        PhotonClient.filterForCache();
                        PhotonClient.setFilterCode(filterCode, new EventCode[] { EventCode.OutCard });
                        break;
                    case STATE_START_DEAL:
                        // Dealing clears every ready mark and the local ready flag, so a rejoin
                        // during this game does not re-send ready.
                        foreach (PlayerData user in playerDict.Values)
                        {
                            roomUi.showReady(user.UserId, false);
                        }
                        roomUi.invitationButton.SetActive(false);
                        roomUi.readyButton.SetActive(false);
                        isReady = false;
                        leaveOrDissolution();
                        break;
                    case STATE_OVER_DEAL:
                        // Only the first game of a room runs the first-card animation. Its seat
                        // type comes from the player who holds the turn.
                        if (game.curGameCount == 1)
                        {
                            addFirstCardEffect(roomUi.getUserSeatType(bandId));
                        }
                        break;
                    case STATE_ROUND_PLAYERING:
                        // Entering play shows the buttons only when the turn is the local
                        // player's. The second argument passes whether that player is leading.
                        PhotonClient.notifyCache(false);
                        roomUi.showButtonGird(bandId == myPlayer.UserId, myPlayer.isPlay);
                        roomUi.showClocksFrame(bandId, playTime, true);
                        leaveOrDissolution();
                        break;
                }
            }
            switch (curState)
            {
                case STATE_ROUND_INIT:
                    // In each waiting state a reconnect requested from outside is sent once.
                    // Failing that, a login flagged by loginCallback rejoins the share room and
                    // shows the loading overlay until joinShareRoomBack hides it.
                    if (game.isReconnect)
                    {
                        roomUi.loadingOb.SetActive(true);
                        GameClient.Reconnect();
                        PopupsMessage.PopupsMsg("正在获取房间数据", 2f, string.Empty);
                        game.isReconnect = false;
                    }
                    else
                    {
                        if (isReconnect)
                        {
                            isReconnect = false;
                            GameClient.JoinShareRoom(game.shareRoomdId);
                            PopupsMessage.PopupsMsg("正在获取房间数据", 2f, string.Empty);
                            roomUi.loadingOb.SetActive(true);
                            // Tells eventJoin that the next join data replaces the current player
                            // list.
                            isOnLine = true;
                        }
                    }
                    break;
                case STATE_ROUND_PREPARE:
                    break;
                case STATE_ROUND_WAIT:
                    if (game.isReconnect)
                    {
                        roomUi.loadingOb.SetActive(true);
                        GameClient.Reconnect();
                        PopupsMessage.PopupsMsg("正在获取房间数据", 2f, string.Empty);
                        game.isReconnect = false;
                    }
                    else
                    {
                        if (isReconnect)
                        {
                            isReconnect = false;
                            GameClient.JoinShareRoom(game.shareRoomdId);
                            PopupsMessage.PopupsMsg("正在获取房间数据", 2f, string.Empty);
                            roomUi.loadingOb.SetActive(true);
                        }
                    }
                    break;
                case STATE_START_DEAL:
                    // dealType is the number of frames per card. With 1 the modulo test always
                    // passes, so one card is dealt per frame and time is the hand index. For a
                    // 16-card hand, cards 0 to 15 are dealt on frames 0 to 15, and STATE_OVER_DEAL
                    // is requested on the frame time reaches 15.
                    int dealType = 1;
                    if (time % dealType == 0)
                    {
                        Card card = myPlayer.cardList[time / dealType];
                        // In the first game the card with Game.firstCardId is kept out of the
                        // grid; addFirstCardEffect flies it into the hand later. Until then the
                        // grid holds one child fewer than the hand list.
                        if (!(card.id == Game.firstCardId && game.curGameCount == 1))
                        {
                            newCard(roomUi.cardGrid, card);
                        }
                        if (time >= (myPlayer.cardList.Count - 1) * dealType)
                        {
                            mNextState = STATE_OVER_DEAL;
                        }
                    }
                    time++;
                    break;
                // Flips the grid's cards from last to first, one per frame. time is incremented
                // first, so with 15 children frame 1 flips child 14 and frame 15 flips child 0,
                // which requests STATE_ROUND_START.
                case STATE_OVER_DEAL:
                    time++;
                    int overType = 1;
                    if (time % overType == 0)
                    {
                        overType = roomUi.cardGrid.childCount - time / overType;
                        Transform tfChild = roomUi.cardGrid.GetChild(overType);
                        CardSprite cardSprite = tfChild.GetComponent<CardSprite>();
                        cardSprite.showVerso();
                        if (overType == 0)
                        {
                            mNextState = STATE_ROUND_START;
                        }
                    }
                    break;
                case STATE_ROUND_START:
                    break;
                case STATE_ROUND_PLAYERING:
                    // A reconnect during play clears the table with again, then overrides again's
                    // STATE_ROUND_WAIT request with -1. The state stays STATE_ROUND_PLAYERING
                    // while the server reply is awaited.
                    if (game.isReconnect)
                    {
                        again();
                        roomUi.loadingOb.SetActive(true);
                        GameClient.Reconnect();
                        PopupsMessage.PopupsMsg("正在获取房间数据", 2f, string.Empty);
                        game.isReconnect = false;
                        mNextState = -1;
                    }
                    else
                    {
                        if (isReconnect)
                        {
                            isReconnect = false;
                            roomUi.loadingOb.SetActive(true);
                            GameClient.JoinShareRoom(game.shareRoomdId);
                            PopupsMessage.PopupsMsg("正在获取房间数据", 2f, string.Empty);
                        }
                    }
                    break;
                case STATE_ROUND_OVER:
                    // After a game the client rejoins on login only while the room is still open;
                    // once it has been closed the prompt from EventCloseShareRoom takes over.
                    if (isReconnect)
                    {
                        if (!isCloseShareRoom)
                        {
                            isReconnect = false;
                            GameClient.JoinShareRoom(game.shareRoomdId);
                        }
                    }
                    // Here time counts frames. The balance frame appears once it passes 30 (half
                    // of PLAY_ROUND_TIME) and is set active again on every later frame.
                    if ((time += 1) > PLAY_ROUND_TIME / 2)
                    {
                        roomUi.balanceFrameOb.SetActive(true);
                    }
                    break;
            }
        }

        private void responseError(int code, PhotonData data)
        {
        }

        private void responseJoin(int code, PhotonData data)
        {
        }
        /// <summary>
        /// Both code 0 and code 33 close the panel, the same path exitRoom takes when the local
        /// player is not in playerDict.
        /// </summary>
        private void responseLeave(int code, PhotonData data)
        {
            if (code == 0 || code == 33)
            {
                exit();
            }
        }

        /// <summary>
        /// Only marks the login; Update does the rejoin on its next frame in the current state.
        /// </summary>
        private void loginCallback(int code, PhotonData data)
        {
            if (code == 0)
            {
                isReconnect = true;
            }
        }

        /// <summary>
        /// True once the server has confirmed the local player's ready, until dealing starts or the
        /// panel is re-enabled. A rejoin sends ready again while it is set.
        /// </summary>
        bool isReady = false;
        /// <summary>
        /// Lets the choose2 sound play only once per slide gesture; it is armed when the first card
        /// of a gesture is touched.
        /// </summary>
        bool isPlayChooseSound = false;
        /// <summary>
        /// Handles the reply to JoinShareRoom. On success the labels are refreshed, and either
        /// ready is sent again or, if no cards have been dealt, the ready button is offered. On
        /// failure a prompt naming the room is shown whose button calls exit on this panel; codes
        /// 90 and 17 pick their own messages, and any other code uses the room-closed text. The
        /// loading overlay is hidden in every case.
        /// </summary>
        private void joinShareRoomBack(int code, PhotonData data)
        {
            if (code == 0)
            {
                roomdText();
                if (isReady)
                {
                    readyShareRoom();
                }
                else if (curState < STATE_START_DEAL)
                {
                    roomUi.showReady(myPlayer.UserId, false);
                    roomUi.readyButton.SetActive(true);
                    roomUi.invitationButton.SetActive(false);
                }
            }
            else
            {
                string str = game.shareRoomdId + "号";
                if (code == 90)
                {
                    str += "房间不存在";
                }
                else if (code == 17)
                {
                    str += "房间人数已满";
                }
                else
                {
                    str += "房间关闭";
                }
                game.commonPrompt(str, "exit", this);
            }
            roomUi.loadingOb.SetActive(false);
        }
        /// <summary>
        /// On success, hides the play buttons and the prompt label. On failure, reopens the buttons
        /// so the player can choose again; code 10 gets its own message, and every other code the
        /// generic rule message.
        /// </summary>
        private void responsePlay(int code, PhotonData data)
        {
            if (code == 0)
            {
                roomUi.showButtonGird(false, false);
                roomUi.promptLabel.gameObject.SetActive(false);
            }
            else
            {
                roomUi.showButtonGird(true, myPlayer.isPlay);
                if (code == 10)
                {
                    roomUi.promptLabel.text = "牌组中没有黑桃3";
                }
                else
                {
                    roomUi.promptLabel.text = "出牌不符合规则";
                }
                roomUi.promptLabel.gameObject.SetActive(true);
            }
        }
        private void responseGetGameId(int code, PhotonData data)
        {

        }

        /// <summary>
        /// Departures are only shown before the first deal of the first game; after that a leaving
        /// player keeps their frame and playerDict entry. When the local player is already ready,
        /// the invitation button comes back for the empty seat.
        /// </summary>
        private void eventLeave(PhotonData data)
        {
            if (curState < STATE_START_DEAL && game.curGameCount == 1)
            {
                int userId = data.getInt(ParameterCode.ActorNr);
                if (userId != myPlayer.UserId)
                {
                    roomUi.playerFrameClaer(userId);
                    if (playerDict.ContainsKey(userId))
                    {
                        playerDict.Remove(userId);
                    }
                    if (isReady)
                    {
                        roomUi.invitationButton.SetActive(true);
                    }
                }
            }
        }
        /// <summary>
        /// Parses each ActorProperties entry into a new PlayerData, applying a saved room score.
        /// Ids already in playerDict are skipped, so a repeated join event creates no duplicate
        /// frames. setSeat gets the absolute seats of the local player and the newcomer from
        /// ActorLocationList, which must hold both ids.
        /// </summary>
        private void eventJoin(PhotonData data)
        {
            Dictionary<int, int> actorLocationList = data.getEnum<Dictionary<int, int>>(ParameterCode.ActorLocationList);
            Hashtable actorProperties = null;
            if (curState == STATE_ROUND_INIT && isOnLine)
            {
                foreach (PlayerData player in playerDict.Values)
                {
                    if (player.UserId != myPlayer.UserId)
                    {
                        roomUi.playerFrameClaer(player.UserId);
                    }
                }
                playerDict.Clear();
                playerDict.Add(myPlayer.UserId, myPlayer);
            }
            if (data.has(ParameterCode.ActorProperties))
            {
                actorProperties = data.getHashtable(ParameterCode.ActorProperties);
                foreach (IDictionary info in actorProperties.Values)
                {
                    Hashtable mplayer = new Hashtable(info);
                    int key = (int)mplayer[(byte)ParameterCode.ActorNr];
                    PlayerData user = new PlayerData();
                    PhotonData playerInfo = PhotonData.get(mplayer);
                    user.parse(playerInfo);
                    if (game.roomdScore != null && game.roomdScore.ContainsKey(user.UserId))
                    {
                        user.Score = game.roomdScore[user.UserId];
                    }
                    if (!playerDict.ContainsKey(user.UserId))
                    {
                        setSeat(actorLocationList[myPlayer.UserId], actorLocationList[user.UserId], user.UserId);
                        roomUi.setInitPlayerFrame(user);
                        playerDict.Add(user.UserId, user);
                    }
                }
            }
        }

        /// <summary>
        /// Appends the dealt card ids to the local hand; cards already in the list are kept. It
        /// also records which player holds the turn and whether that player leads, then requests
        /// STATE_START_DEAL, which turns the hand into sprites one per frame.
        /// </summary>
        private void eventDeal(PhotonData data)
        {
            byte[] cardList = data.getBytes(ParameterCode.CardData);
            for (int i = 0; i < cardList.Length; i++)
            {
                Card card = new Card(cardList[i]);
                myPlayer.cardList.Add(card);
            }
            int userId = data.getInt(ParameterCode.TrunActorNr);
            bool isPlay = data.getBool(ParameterCode.IsPlay);
            foreach (PlayerData user in playerDict.Values)
            {
                if (user.UserId == myPlayer.UserId)
                {
                    global::garnotix.units.LogManager.debug(user.NickName + "===" + user.Equals(myPlayer));
                }
                if (userId == user.UserId)
                {
                    user.isPlay = isPlay;
                }
            }
            // bandId and playTime are set after the request, but Update only reads them on the
            // next frame, so the order here does not matter.
            mNextState = STATE_START_DEAL;
            bandId = userId;
            playTime = data.getInt(ParameterCode.TrunRemainTime);
        }

        /// <summary>
        /// Waits one second, then sends an empty card list that echoes the table pattern it was
        /// given; the server treats the empty list as a pass.
        /// </summary>
        IEnumerator sendPass(byte model, byte modelCount, byte faceSize)
        {
            yield return new WaitForSeconds(1f);
            byte[] cardIDs = new byte[0];
            GameClient.Play(model, modelCount, faceSize, cardIDs, false);
        }

        /// <summary>
        /// Applies one turn sent by the server: a play when OutCardCodes is non-empty, a pass when
        /// it is empty. It clears hints, clocks and pass marks, updates the player who acted, and
        /// then either ends the round when that player has no cards left or hands the turn to
        /// TrunActorNr. When the turn goes to the local player, the code may play or pass for them.
        /// </summary>
        private void eventOutCard(PhotonData data)
        {
            bool isRoundOver = false;
            int userId = data.getInt(ParameterCode.ActorNr);
            int leftCount = data.getInt(ParameterCode.SurplusCardCount);
            byte[] cardList = data.getBytes(ParameterCode.OutCardCodes);
            byte model = data.getByte(ParameterCode.Model);
            byte modelCount = data.getByte(ParameterCode.ModelCount);
            byte faceSize = data.getByte(ParameterCode.FaceSize);
            int nextUserId = data.getInt(ParameterCode.TrunActorNr);
            bool isPlay = data.getBool(ParameterCode.IsPlay);
            playTime = data.getInt(ParameterCode.TrunRemainTime);
            prompCard.Clear();
            prompCardId = 0;
            roomUi.closeClocksFrameAll();
            // A player with 0 cards left has won the round; the check uses the count the server
            // sends after this play.
            isRoundOver = leftCount == 0;
            foreach (PlayerData user in playerDict.Values)
            {
                roomUi.userPassFrame(user.UserId, false, 1);
            }
            if (playerDict.ContainsKey(userId))
            {
                PlayerData playUser = playerDict[userId];
                // Anyone who just acted is marked as present and back to status 0, clearing
                // offline or paused marks before the frame is redrawn.
                playUser.isInRoomd = true;
                playUser.Status = 0;
                playUser.broadcast();
                if (cardList.Length > 0)
                {
                    playUser.myPlayCardType = model;
                    playUser.myPlayCardCount = modelCount;
                    playUser.myPlayCardNumber = faceSize;
                    playUser.playCardList.Clear();
                    for (int i = 0; i < cardList.Length; i++)
                    {
                        Card card = new Card(cardList[i]);
                        playUser.playCardList.Add(card);
                    }
                    bool isSound = true;
                    // One card left: flags the player as alone, shows the last-card frame and
                    // plays one of two voice lines (Random.Range with ints excludes its upper
                    // bound, giving 1 or 2). The pattern sound is suppressed so the two do not
                    // overlap.
                    if (leftCount == 1)
                    {
                        playUser.isAlone = true;
                        isSound = false;
                        int variant = UnityEngine.Random.Range(1, 3);
                        string showSound = "Audio/sound/baodan_" + variant + "_" + playUser.Sex + "_" + languageStr();
                        roomUi.userOneFrame(playUser.UserId, true);
                        MyTools.PlaySound(showSound, 1f, 1f);
                    }
                    else if (leftCount == 0)
                    {
                        isSound = false;
                    }
                    playUser.isPass = false;
                    refreshDesktop(playUser, isSound, true);
                }
                else
                {
                    // A pass picks one of three voice lines (1 to 3), and the same number picks
                    // which pass frame is shown.
                    int variant = UnityEngine.Random.Range(1, 4);
                    string showSound = "Audio/sound/pass_" + variant + "_" + playUser.Sex + "_" + languageStr();
                    MyTools.PlaySound(showSound, 1f, 1f);
                    playUser.isPass = true;
                    roomUi.userPassFrame(playUser.UserId, playUser.isPass, variant);
                }
            }
            // The win sound plays only when the local player emptied their hand; every other
            // outcome plays the loss sound, both in the local player's voice.
            if (isRoundOver)
            {
                int variant = UnityEngine.Random.Range(1, 4);
                string showSound = string.Empty;
                if (myPlayer.UserId == userId)
                {
                    showSound = "Audio/sound/playWin_" + variant + "_" + myPlayer.Sex + "_" + languageStr();
                }
                else
                {
                    showSound = "Audio/sound/playLost_" + variant + "_" + myPlayer.Sex + "_" + languageStr();
                }
                MyTools.PlaySound(showSound, 1f, 1f);
                // eventGameOver also requests STATE_ROUND_OVER, so whichever of the two events
                // arrives first, the state ends up the same.
                mNextState = STATE_ROUND_OVER;
            }
            else
            {
                // Clears the played cards in front of the player about to act, so their new play
                // or pass replaces them.
                roomUi.reMovePlayCard(nextUserId);
                foreach (PlayerData user in playerDict.Values)
                {
                    if (nextUserId == user.UserId)
                    {
                        user.isPlay = isPlay;
                        roomUi.showClocksFrame(nextUserId, playTime, true);
                        if (myPlayer.UserId == nextUserId)
                        {
                            // The local player leads. If the whole hand forms one pattern (types
                            // >= 0) or is a single card, it is played for them after one second.
                            // Hands of the three patterns are auto-played only when
                            // CardLogic.Prompt on a sorted copy returns false. Every other case
                            // shows the buttons.
                            if (user.isPlay)
                            {
                                int types = CardLogic.PlayCardTypes(myPlayer.cardList);
                                if (myPlayer.cardList.Count == 1 || types >= 0)
                                {
                                    if (types == CardLogic.SUIC_PATTERNS_THREE || types == CardLogic.SUIC_PATTERNS_JOINTHREE)
                                    {
                                        // Sorting a copy leaves myPlayer.cardList in its current
                                        // order, which tidy keeps matched one-to-one with the grid
                                        // sprites.
                                        List<Card> hand = new List<Card>(myPlayer.cardList.ToArray());
                                        CardLogic.cardListSort(hand);
                                        if (!CardLogic.Prompt(hand))
                                        {
                                            GlobalManager.setTimeout(automaticPay, 1000);
                                        }
                                        else
                                        {
                                            roomUi.showButtonGird(true, myPlayer.isPlay);
                                        }
                                    }
                                    else
                                    {
                                        GlobalManager.setTimeout(automaticPay, 1000);
                                    }
                                }
                                else
                                {
                                    roomUi.showButtonGird(true, myPlayer.isPlay);
                                }
                            }
                            else
                            {
                                // The local player follows. Candidates are searched against the
                                // table pattern, with the last flag true only when a type 0 play
                                // is on the table and the next player is alone. With no candidate,
                                // a pass is sent after one second. With one candidate that uses
                                // the whole hand, it is played automatically. Otherwise the
                                // buttons are shown.
                                prompCard = CardLogic.chooseCardAi(myPlayer, playCardType, playCardNumber, playCardCount, (playCardType == 0 && playerDict[playerSedIds[1]].isAlone));
                                if (prompCard.Count == 0)
                                {
                                    StartCoroutine(sendPass(model, modelCount, faceSize));
                                }
                                else if (prompCard.Count == 1 && prompCard[0].cardList.Count == myPlayer.cardList.Count)
                                {
                                    GlobalManager.setTimeout(automaticPay, 1000);
                                }
                                else
                                {
                                    roomUi.showButtonGird(true, false);
                                }
                            }
                        }
                    }
                }
                // When the new turn holder leads, the old pass marks are cleared after one second,
                // giving time to see the pass that ended the trick.
                if (isPlay)
                {
                    GlobalManager.setTimeout(roomUi.closePassFrameeAll, 1000);
                }
            }
        }

        /// <summary>
        /// Fills the balance rows from GameOverInfo, keyed by user id. Each row gets the score
        /// change, the remaining-card count and the WinFailStatus, and the local row also picks the
        /// result title. Every id in GameOverInfo must be in playerDict. Ends by hiding the play
        /// buttons and requesting STATE_ROUND_OVER.
        /// </summary>
        private void eventGameOver(PhotonData data)
        {
            roomUi.closeClocksFrameAll();
            roomUi.closePassFrameeAll();
            int overType = data.getInt(ParameterCode.OverType);
            Hashtable gameOverInfo = data.getHashtable(ParameterCode.GameOverInfo);
            int[] userIds = new int[gameOverInfo.Count];
            gameOverInfo.Keys.CopyTo(userIds, 0);
            for (int i = 0; i < userIds.Length; i++)
            {
                int userId = userIds[i];
                Hashtable info = new Hashtable((IDictionary)gameOverInfo[userId]);
                PlayerData user = playerDict[userId];
                int score = (int)info[(byte)ParameterCode.AddExp];
                // A missing WinFailStatus counts as QingTingType.no, which selects the failure
                // title for the local player.
                byte isqingting = (byte)QingTingType.no;
                if (info.ContainsKey((byte)ParameterCode.WinFailStatus))
                {
                    isqingting = (byte)info[(byte)ParameterCode.WinFailStatus];
                }
                if (myPlayer.UserId == userId)
                {
                    GameObject bg = roomUi.balanceTile[0];
                    GameObject victory = roomUi.balanceTile[1];
                    GameObject failure = roomUi.balanceTile[2];
                    victory.SetActive(false);
                    failure.SetActive(false);
                    bg.SetActive(false);
                    // kqingting or guan shows the victory title; no or gandiao shows the failure
                    // title; any other status shows only the plain background. guan is also passed
                    // on to the balance row.
                    if (isqingting == (int)QingTingType.kqingting || isqingting == (int)QingTingType.guan)
                    {
                        victory.SetActive(true);
                    }
                    else if (isqingting == (int)QingTingType.no || isqingting == (int)QingTingType.gandiao)
                    {
                        failure.SetActive(true);
                    }
                    else
                    {
                        bg.SetActive(true);
                    }
                }
                int count = 0;
                // The server's list of cards each player still held is laid on the table for the
                // other players only; its length is the count shown in the row, and 0 when the
                // list is absent.
                if (info.ContainsKey((byte)ParameterCode.Card))
                {
                    byte[] countList = (byte[])info[(byte)ParameterCode.Card];
                    count = countList.Length;
                    int card = 0;
                    user.playCardList.Clear();
                    for (int c = 0; c < count; c++)
                    {
                        card = countList[c];
                        Card mCard = new Card(card);
                        user.playCardList.Add(mCard);
                    }
                    if (count > 0 && user.UserId != myPlayer.UserId)
                    {
                        roomUi.reMovePlayCard(user.UserId);
                        refreshDesktop(user, false, false);
                    }
                }
                Texture tx = roomUi.playerFrameHead(user.UserId);
                roomUi.balanceFrame(user.UserId, user.NickName, count + string.Empty, score, tx, isqingting == (int)QingTingType.guan);
            }
            roomUi.showButtonGird(false, false);
            mNextState = STATE_ROUND_OVER;
        }
        /// <summary>
        /// Shows a bomb score change over each listed player's frame; BomMoneyInfo is keyed by user
        /// id.
        /// </summary>
        private void eventSenBombMoney(PhotonData data)
        {
            Hashtable bomMoneyInfo = data.getHashtable(ParameterCode.BomMoneyInfo);
            int[] userIds = new int[bomMoneyInfo.Count];
            bomMoneyInfo.Keys.CopyTo(userIds, 0);
            for (int i = 0; i < userIds.Length; i++)
            {
                int userId = userIds[i];
                Hashtable info = new Hashtable((IDictionary)bomMoneyInfo[userId]);
                int deductMoney = (int)info[(byte)ParameterCode.BomMoney];
                roomUi.bombScoreEffect(userId, deductMoney);
            }
        }

        /// <summary>
        /// Rebuilds the whole table from a server snapshot: room settings, each player's profile
        /// and seat, the last two plays, the local hand and whose turn it is. It requests
        /// STATE_ROUND_PLAYERING, so that state's entry code (buttons and clock) runs on the next
        /// frame against the data filled in here.
        /// </summary>
        private void eventGameAllInfoEvent(PhotonData data)
        {
            roomUi.loadingOb.SetActive(false);
            roomUi.invitationButton.SetActive(false);
            roomUi.readyButton.SetActive(false);
            mNextState = STATE_ROUND_PLAYERING;
            // The room table arrives under ModelCount and nests the room settings under
            // ActorProperties, with keys 0 to 4 and 6; EventShareRoomChanged uses the same keys 0
            // to 3 for partial updates.
            Hashtable table = data.getHashtable(ParameterCode.ModelCount);
            game.shareRoomdId = (int)table[(byte)ParameterCode.GameId];
            Hashtable shareRoomInfo = new Hashtable((IDictionary)table[(byte)ParameterCode.ActorProperties]);
            game.roomdUserId = (int)shareRoomInfo[(byte)0];
            game.gameCountMax = (int)shareRoomInfo[(byte)1];
            // Key 2 holds the games still to play, so the current game number is max minus
            // remaining plus 1. With 10 games and 10 remaining this gives 1; 0 remaining would
            // give 11, which is clamped to 10.
            game.curGameCount = game.gameCountMax - (int)shareRoomInfo[(byte)2] + 1;
            if (game.curGameCount > game.gameCountMax)
            {
                game.curGameCount = game.gameCountMax;
            }
            game.roomdScore = (Dictionary<int, int>)shareRoomInfo[(byte)3];
            // Convert accepts any boxed integer type, unlike the direct casts used for the other
            // keys.
            game.cardCount = Convert.ToInt32(shareRoomInfo[(byte)4]);
            game.isBombPlus = Convert.ToInt32(shareRoomInfo[(byte)6]) == 1;
            roomdText();
            int[] userIds = new int[0];
            Hashtable playInfo = data.getHashtable(ParameterCode.Card);
            userIds = new int[playInfo.Count];
            playInfo.Keys.CopyTo(userIds, 0);
            for (int i = 0; i < userIds.Length; i++)
            {
                int userId = userIds[i];
                Hashtable info = new Hashtable((IDictionary)playInfo[userId]);
                PlayerData user = new PlayerData();
                // Known players are updated in place, so existing frames keep their bindings;
                // unknown ids get a new entry with only the user id filled before the fields
                // below.
                if (playerDict.ContainsKey(userId))
                {
                    user = playerDict[userId];
                }
                else
                {
                    user.UserId = userId;
                    playerDict.Add(user.UserId, user);
                }
                if (game.roomdScore != null && game.roomdScore.ContainsKey(user.UserId))
                {
                    user.Score = game.roomdScore[user.UserId];
                }
                user.seat = (int)info[(byte)ParameterCode.SeatLocation];
                user.NickName = (string)info[(byte)ParameterCode.NickName];
                user.ip = (string)info[(byte)ParameterCode.Ip];
                int score = (int)info[(byte)ParameterCode.Score];
                user.Sex = (byte)score;
                int isOne = (int)info[(byte)ParameterCode.IsAlone];
                user.isAlone = (isOne == 1);
                user.AvatarUrl = (string)info[(byte)ParameterCode.Avatar];
                user.broadcast();
            }
            // ActiveNr in the room table is the seat whose turn it is, matched against each
            // player's seat below. An IsPlay value of 0 means that player leads.
            int seat = (int)table[(byte)ParameterCode.ActiveNr];
            bool isPlay = (int)table[(byte)ParameterCode.IsPlay] == 0;
            rounds = (int)table[(byte)ParameterCode.RoundCount];
            foreach (PlayerData user in playerDict.Values)
            {
                // Seat frames are placed only when this snapshot is not the result of a login
                // rejoin; after a rejoin the frames placed earlier are kept.
                if (!isReconnect)
                {
                    if (user.UserId != myPlayer.UserId)
                    {
                        setSeat(myPlayer.seat, user.seat, user.UserId);
                        roomUi.setInitPlayerFrame(user);
                    }
                }
                if (seat == user.seat)
                {
                    user.isPlay = isPlay;
                    bandId = user.UserId;
                    playTime = (int)table[(byte)ParameterCode.TrunRemainTime];
                    roomUi.showClocksFrame(user.UserId, playTime, true);
                }
                roomUi.userOneFrame(user.UserId, user.isAlone);
            }
            // Cleared after the seat loop, so the rejoin check above applies only to this
            // snapshot.
            isReconnect = false;
            Hashtable ActiveNr = data.getHashtable(ParameterCode.ActiveNr);
            // Replays only the last two plays, enough to restore the table and the pattern the
            // next player has to beat. With rounds = 5 it reads entries 3 and 4; with fewer than
            // two rounds the missing keys are skipped by ContainsKey.
            for (int i = rounds - 2; i < rounds; i++)
            {
                if (ActiveNr.ContainsKey(i))
                {
                    Hashtable info = new Hashtable((IDictionary)ActiveNr[i]);
                    int userId = (int)info[(byte)ParameterCode.ActorNr];
                    byte[] playCard = (byte[])info[(byte)ParameterCode.OutCardCodes];
                    PlayerData user = playerDict[userId];
                    if (playCard.Length > 0)
                    {
                        // Each non-empty replayed play overwrites the table pattern, so after the
                        // loop it holds the later of the two.
                        user.myPlayCardType = (int)info[(byte)ParameterCode.Model];
                        playCardType = user.myPlayCardType;
                        byte number = (byte)info[(byte)ParameterCode.FaceSize];
                        user.myPlayCardNumber = number;
                        playCardNumber = user.myPlayCardNumber;
                        user.myPlayCardCount = (int)info[(byte)ParameterCode.ModelCount];
                        playCardCount = user.myPlayCardCount;
                        user.playCardList.Clear();
                        int card = 0;
                        for (int c = 0; c < playCard.Length; c++)
                        {
                            card = playCard[c];
                            Card mCard = new Card(card);
                            user.playCardList.Add(mCard);
                        }
                        user.isPass = false;
                        refreshDesktop(user, false, false);
                    }
                    else
                    {
                        user.isPass = true;
                        roomUi.userPassFrame(user.UserId, user.isPass, 1);
                    }
                }
            }
            if (isPlay)
            {
                roomUi.closePassFrameeAll();
            }
            // The local hand arrives as card id to PokerStatus; only cards not yet AlreadyOut are
            // added to the list and the grid, and tidy then sorts both together.
            Hashtable mycards = data.getHashtable(ParameterCode.Phone);
            userIds = new int[mycards.Count];
            mycards.Keys.CopyTo(userIds, 0);
            for (int i = 0; i < userIds.Length; i++)
            {
                int number = userIds[i];
                byte status = (byte)mycards[(byte)number];
                if (status != (int)PokerStatus.AlreadyOut)
                {
                    Card card = new Card(number);
                    myPlayer.cardList.Add(card);
                    newCard(roomUi.cardGrid, card);
                }
            }
            tidy(myPlayer.cardList);
            // When the turn is the local player's, a leader just gets the buttons. A follower with
            // no possible play passes at once, with no one-second delay, and the pass mark is
            // drawn locally.
            if (myPlayer.seat == seat)
            {
                bandId = myPlayer.UserId;
                if (myPlayer.isPlay)
                {
                    roomUi.showButtonGird(true, myPlayer.isPlay);
                }
                else
                {
                    prompCard = CardLogic.chooseCardAi(myPlayer, playCardType, playCardNumber, playCardCount, (playCardType == 0 && playerDict[playerSedIds[1]].isAlone));
                    if (prompCard.Count == 0)
                    {
                        byte[] cardIDs = new byte[0];
                        GameClient.Play((byte)playCardType, (byte)playCardCount, (byte)playCardNumber, cardIDs, false);
                        roomUi.showButtonGird(false, false);
                        roomUi.promptLabel.gameObject.SetActive(false);
                        myPlayer.isPass = true;
                        roomUi.userPassFrame(myPlayer.UserId, myPlayer.isPass, 1);
                    }
                    else
                    {
                        roomUi.showButtonGird(true, myPlayer.isPlay);
                    }
                }
            }
        }

        /// <summary>
        /// A chat payload holding Text is a quick phrase, shown in a bubble with its sound picked
        /// by ItemId. Otherwise, a payload holding Type carries a voice file path and its length in
        /// seconds, which are downloaded and then passed to playBack. Messages from users not in
        /// playerDict are ignored.
        /// </summary>
        private void eventChat(PhotonData data)
        {
            int userId = data.getInt(ParameterCode.ActorNr);
            Hashtable mData = data.getHashtable(ParameterCode.Data);
            if (playerDict.ContainsKey(userId))
            {
                if (mData.ContainsKey((byte)ParameterCode.Text))
                {
                    string str = (string)mData[(byte)ParameterCode.Text];
                    string mid = (string)mData[(byte)ParameterCode.ItemId];
                    roomUi.showTalkFrame(userId, str);
                    MyTools.PlaySound("Audio/sound/kjy_" + mid, 1f, 1f);
                }
                else if (mData.ContainsKey((byte)ParameterCode.Type))
                {
                    string url = (string)mData[(byte)ParameterCode.Type];
                    int seconds = (int)mData[(byte)ParameterCode.Time];
                    ArrayList id = new ArrayList();
                    id.Add(userId);
                    id.Add(seconds);
                    // The user id and seconds travel to playBack in this list, as index 0 and
                    // index 1.
                    YayaPhoneInput.getInstance().downLoadFileRequest(url, playBack, id);
                }
            }
        }
        /// <summary>
        /// Applies status bytes keyed by user id. If the server reports the local player as status
        /// 1 while this code is running, status 0 is sent straight back and applied locally, which
        /// undoes the mark left by OnApplicationPause.
        /// </summary>
        private void CustomStatus(PhotonData data)
        {
            Hashtable info = data.getHashtable(ParameterCode.Data);
            foreach (PlayerData user in playerDict.Values)
            {
                if (info.ContainsKey(user.UserId))
                {
                    int status = (int)info[user.UserId];
                    user.Status = (byte)status;
                    if (user.Status == 1 && user.UserId == myPlayer.UserId)
                    {
                        GameClient.CustomStatus(0);
                        user.Status = 0;
                    }
                    user.broadcast();
                }
            }
        }
        public void playBack(ArrayList mid)
        {
            roomUi.playerFrameSetSound((int)mid[0], true, (int)mid[1]);
        }

        /// <summary>
        /// Shows the ready mark of whoever readied. For the local player it also records the ready,
        /// hides the ready button and offers the invitation button while fewer than three players
        /// are at the table.
        /// </summary>
        private void EventReadyShareRoom(PhotonData data)
        {
            int userId = data.getInt(ParameterCode.ActorNr);
            roomUi.showReady(userId, true);
            if (myPlayer.UserId == userId)
            {
                isReady = true;
                roomUi.readyButton.SetActive(false);
                if (playerDict.Count < 3)
                {
                    roomUi.invitationButton.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Only the room this client is in reacts. Before dealing, a prompt is shown whose button
        /// calls exit in the first game and againEven in later games; againEven then fetches the
        /// final log, because isCloseShareRoom was just set. During a game the open prompt is
        /// closed instead.
        /// </summary>
        private void EventCloseShareRoom(PhotonData data)
        {
            int roomId = data.getInt(ParameterCode.GameId);
            isCloseShareRoom = true;
            roomUi.dissolutionFrame.gameObject.SetActive(false);
            if (roomId == game.shareRoomdId)
            {
                if (curState < STATE_START_DEAL)
                {
                    if (game.curGameCount == 1)
                    {
                        game.commonPrompt(roomId + "号房间已解散", "exit", this);
                    }
                    else
                    {
                        game.commonPrompt(roomId + "号房间已解散", "againEven", this);
                    }
                }
                else
                {
                    game.closePrompt();
                }
            }
        }

        /// <summary>
        /// Updates each known player's online flag from IsOnline, keyed by user id, and redraws
        /// their frame.
        /// </summary>
        private void EventDisconnect(PhotonData data)
        {
            Hashtable info = data.getHashtable(ParameterCode.IsOnline);
            foreach (PlayerData user in playerDict.Values)
            {
                if (info.ContainsKey(user.UserId))
                {
                    user.isInRoomd = (bool)info[user.UserId];
                    user.broadcast();
                }
            }
        }

        /// <summary>
        /// Drives the room dissolution vote. The frame is set up only when it is not already
        /// showing, with the requester's name and the three seat names in playerSedIds order. Each
        /// seat's vote is then shown by seat index 0 to 2. Any Reject hides the frame and announces
        /// who refused.
        /// </summary>
        private void EventApplyCloseRoome(PhotonData data)
        {
            int userId = data.getInt(ParameterCode.ActorNr);
            int timeout = data.getInt(ParameterCode.Time);
            Hashtable info = data.getHashtable(ParameterCode.ActorProperties);
            if (!roomUi.dissolutionFrame.gameObject.activeInHierarchy)
            {
                PlayerData user = playerDict[userId];
                // Needs all three seats filled in playerDict; playerSedIds[1] and [2] are looked
                // up directly.
                roomUi.dissolutionFrame.setInit(user.NickName, myPlayer.NickName, playerDict[playerSedIds[1]].NickName, playerDict[playerSedIds[2]].NickName, timeout);
            }
            for (int i = 0; i < 3; i++)
            {
                int mUserId = playerSedIds[i];
                if (info.ContainsKey(mUserId))
                {
                    byte status = (byte)info[mUserId];
                    roomUi.dissolutionFrame.setPlayer(i, status, myPlayer.UserId == mUserId);
                    if (status == (int)ApplyCloseRoom.Reject)
                    {
                        roomUi.dissolutionFrame.gameObject.SetActive(false);
                        PopupsMessage.PopupsMsg(playerDict[mUserId].NickName + "不同意解散房间。", 2f, string.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Applies only the room settings present in the event, using the same key meanings as the
        /// snapshot. A score update also refreshes the labels, flashes a score effect and rebinds
        /// each player's score.
        /// </summary>
        private void EventShareRoomChanged(PhotonData data)
        {
            if (data.has(ParameterCode.GameProperties))
            {
                Hashtable info = data.getHashtable(ParameterCode.GameProperties);
                if (info.ContainsKey((byte)0))
                {
                    game.roomdUserId = (int)info[(byte)0];
                }
                if (info.ContainsKey((byte)1))
                {
                    game.gameCountMax = (int)info[(byte)1];
                }
                if (info.ContainsKey((byte)2))
                {
                    game.curGameCount = game.gameCountMax - (int)info[(byte)2] + 1;
                    if (game.curGameCount > game.gameCountMax)
                    {
                        game.curGameCount = game.gameCountMax;
                    }
                }
                if (info.ContainsKey((byte)3))
                {
                    game.roomdScore = (Dictionary<int, int>)info[(byte)3];
                    roomUi.roomdIdLabel.text = game.shareRoomdId + string.Empty;
                    roomUi.roomdCountLabel.text = "第" + game.curGameCount + "/" + game.gameCountMax + "局";
                    foreach (PlayerData user in playerDict.Values)
                    {
                        if (game.roomdScore != null && game.roomdScore.ContainsKey(user.UserId))
                        {
                            roomUi.addScoreEffect(user.UserId, true);
                            user.Score = game.roomdScore[user.UserId];
                            user.broadcast();
                        }
                    }
                }
                leaveOrDissolution();
            }
        }
        /// <summary>
        /// These three send the local player's part in a dissolution vote, as a request, agree or
        /// reject value of ApplyCloseRoom.
        /// </summary>
        public void closeShareRoom()
        {
            GameClient.CloseShareRoom((int)ApplyCloseRoom.MyCode);
        }
        public void closeShareRoomYes()
        {
            GameClient.CloseShareRoom((int)ApplyCloseRoom.Agree);
        }
        public void closeShareRoomNo()
        {
            GameClient.CloseShareRoom((int)ApplyCloseRoom.Reject);
        }
        /// <summary>
        /// Asks for confirmation first; the prompt's button calls closeShareRoom on this panel by
        /// name.
        /// </summary>
        public void applyCloseRoome()
        {
            game.choosePrompt("你确定要申请解散房间?", "closeShareRoom", string.Empty, this);
        }
        /// <summary>
        /// A failed close request leaves the room screen altogether.
        /// </summary>
        private void responseCloseShareRoom(int code, PhotonData data)
        {
            if (code != 0)
            {
                exit();
            }
        }
        /// <summary>
        /// Fills the final record frames from the share log. An empty log exits instead. Frame 0 is
        /// always the local player; the other players take frames 1 and up in the order the table
        /// enumerates them. Each user in the log must be in playerDict.
        /// </summary>
        private void responseGetShareLog(int code, PhotonData data)
        {
            if (code == 0)
            {
                Hashtable shareInfo = data.getHashtable(ParameterCode.Data);
                if (shareInfo.Count == 0)
                {
                    exit();
                    return;
                }
                int index = 1;
                foreach (IDictionary info in shareInfo.Values)
                {
                    Hashtable mplayer = new Hashtable(info);
                    SharePlayerData user = new SharePlayerData();
                    user.getShareLog(mplayer);
                    BalanceFrame balance = roomUi.recordFrameList[0];
                    if (myPlayer.UserId != user.userId)
                    {
                        balance = roomUi.recordFrameList[index];
                        index++;
                    }
                    PlayerData mUser = playerDict[user.userId];
                    Texture tx = roomUi.playerFrameHead(user.userId);
                    // Losses are derived rather than sent: for example, 10 games with 6 wins and 1
                    // draw give 3 losses.
                    int loses = user.total - user.win - user.draw;
                    string winAndLoss = user.win + "胜" + loses + "负";
                    balance.setInit2(user.nickName, mUser.AvatarUrl, user.spring + string.Empty, user.bomb + string.Empty, winAndLoss, user.totalScore + string.Empty, user.rewardGold, user.curScore + string.Empty, tx);
                }
                roomUi.recordOb.SetActive(true);
                roomUi.loadingOb.SetActive(false);
                again();
            }
        }
        /// <summary>
        /// Maps absolute seats 1 to 3 to screen positions relative to the local seat. The seat
        /// after the local one (1→2, 2→3, 3→1) becomes the down frame and playerSedIds[1]; the seat
        /// before it becomes the up frame and playerSedIds[2]. A player in the local seat or with
        /// an unknown seat number is not placed.
        /// </summary>
        private void setSeat(int mseat, int yseat, int key)
        {
            if (mseat == 1)
            {
                if (yseat == 2)
                {
                    roomUi.addDownFrame(key);
                    playerSedIds[1] = key;
                }
                else if (yseat == 3)
                {
                    playerSedIds[2] = key;
                    roomUi.addUpFrame(key);
                }
            }
            else if (mseat == 2)
            {
                if (yseat == 3)
                {
                    roomUi.addDownFrame(key);
                    playerSedIds[1] = key;
                }
                else if (yseat == 1)
                {
                    playerSedIds[2] = key;
                    roomUi.addUpFrame(key);
                }
            }
            else if (mseat == 3)
            {
                if (yseat == 1)
                {
                    roomUi.addDownFrame(key);
                    playerSedIds[1] = key;
                }
                else if (yseat == 2)
                {
                    playerSedIds[2] = key;
                    roomUi.addUpFrame(key);
                }
            }
        }

        /// <summary>
        /// Hides all four buttons, then shows one pair. Before the first deal of the first game,
        /// the room owner gets leaveButton with dissolutionButton and others get leaveButton with
        /// dissolutionButton2. Before a deal in later games, everyone gets leaveButton with
        /// dissolutionButton. Once cards are dealt, everyone gets leaveButton2 with
        /// dissolutionButton.
        /// </summary>
        public void leaveOrDissolution()
        {
            roomUi.leaveButton.SetActive(false);
            roomUi.leaveButton2.SetActive(false);
            roomUi.dissolutionButton.SetActive(false);
            roomUi.dissolutionButton2.SetActive(false);
            if (game.curGameCount == 1 && curState < STATE_START_DEAL)
            {
                if (game.roomdUserId == myPlayer.UserId)
                {
                    roomUi.leaveButton.SetActive(true);
                    roomUi.dissolutionButton.SetActive(true);
                }
                else
                {
                    roomUi.leaveButton.SetActive(true);
                    roomUi.dissolutionButton2.SetActive(true);
                }
            }
            else if (curState < STATE_START_DEAL)
            {
                roomUi.leaveButton.SetActive(true);
                roomUi.dissolutionButton.SetActive(true);
            }
            else
            {
                roomUi.leaveButton2.SetActive(true);
                roomUi.dissolutionButton.SetActive(true);
            }
        }

        /// <summary>
        /// Spawns one fireworks effect under this panel at a random position, between -400 and 400
        /// horizontally and -150 and 259 vertically, with one of three random sprites; effectObList
        /// keeps it.
        /// </summary>
        public void addFireworks()
        {
            GameObject pfb = (GameObject)Instantiate(Resources.Load("fireworks"));
            pfb.transform.parent = this.transform;
            float upDownRandom = UnityEngine.Random.Range(400f, -400f);
            float leftUpRandom = UnityEngine.Random.Range(259f, -150f);
            pfb.transform.localPosition = new Vector3(upDownRandom, leftUpRandom, -7.5f);
            pfb.transform.localScale = new Vector3(0.1f, 0.1f, 1f);
            Transform child = pfb.transform.GetChild(0);
            UISprite sprite = child.GetComponent<UISprite>();
            int spriteIndex = UnityEngine.Random.Range(0, 1000);
            // Taking the random value modulo 3 gives an index of 0, 1 or 2.
            spriteIndex %= 3;
            sprite.spriteName = "lihua_" + spriteIndex;
            effectObList.Add(pfb);
        }
        /// <summary>
        /// Spawns a falling money effect at a random horizontal position at height 550; its tween
        /// starts there and keeps the prefab's own target height, so each piece falls straight
        /// down.
        /// </summary>
        public void addDownMoney()
        {
            GameObject pfb = (GameObject)Instantiate(Resources.Load("downMoney"));
            pfb.transform.parent = this.transform;
            float upDownRandom = UnityEngine.Random.Range(600f, -600f);
            pfb.transform.localPosition = new Vector3(upDownRandom, 550f, -7f);
            pfb.transform.localScale = new Vector3(1f, 1f, 1f);
            TweenPosition tweenPos = pfb.GetComponent<TweenPosition>();
            tweenPos.from = new Vector3(pfb.transform.localPosition.x, pfb.transform.localPosition.y, pfb.transform.localPosition.z);
            // Only the y of the prefab's configured end point is kept; x and z follow the spawn
            // point.
            tweenPos.to = new Vector3(pfb.transform.localPosition.x, tweenPos.to.y, pfb.transform.localPosition.z);
            effectObList.Add(pfb);
        }
        /// <summary>
        /// Animates the card with Game.firstCardId for the player holding the first turn. It grows,
        /// turns toward that player, then for type 0 drops into the local hand; for types 1 and 2
        /// it shrinks away toward the side seat. Each path ends by requesting
        /// STATE_ROUND_PLAYERING, which is how STATE_ROUND_START moves on in the first game.
        /// </summary>
        public void addFirstCardEffect(int type)
        {
            GameObject pfb = (GameObject)Instantiate(Resources.Load("Prefabs/Sprite (card)"));
            pfb.transform.parent = roomUi.effectPanel;
            CardSprite cardSprite = pfb.GetComponent<CardSprite>();
            Card card = new Card(Game.firstCardId);
            cardSprite.InitCard(card, 16);
            pfb.transform.localPosition = new Vector3(0f, 0f, 0f);
            // Starts at scale 0 so the first tween grows it from nothing to 0.7.
            pfb.transform.localScale = new Vector3(0f, 0f, 0f);
            Vector3 angle = new Vector3();
            Vector3 mnPos = new Vector3();
            // Type 0 aims at the local hand, and types 1 and 2 at mirrored positions on the two
            // sides. Any other type leaves both vectors zero.
            if (type == 0)
            {
                angle = new Vector3(0f, 0f, 68f);
                mnPos = new Vector3(377f, -149f, 0);
            }
            else if (type == 1)
            {
                angle = new Vector3(0f, 0f, 108f);
                mnPos = new Vector3(555f, 270 - 90f, 40f);
            }
            else if (type == 2)
            {
                angle = new Vector3(0f, 0f, -108f);
                mnPos = new Vector3(-555f, 270 - 90f, 40f);
            }
            HOTween.To(pfb.transform, 1f, new TweenParms().Prop("localScale", new Vector3(.7f, .7f, 1f))
                .OnComplete(delegate()
            {
                HOTween.To(pfb.transform, 1f, new TweenParms().Prop("localEulerAngles", angle)
                    .OnComplete(delegate()
                {
                    if (type == 0)
                    {
                        // The scale tween (0.4 s) and the move tween (0.3 s) run together, so the
                        // move completes first. It puts the sprite into the grid and hides it; the
                        // scale callback then shows it again and tidies. tidy needs the extra
                        // child in the grid so its count matches the hand list.
                        HOTween.To(pfb.transform, .4f, new TweenParms().Prop("localScale", new Vector3(1f, 1f, 1f))
                            .OnComplete(delegate()
                        {
                            pfb.SetActive(true);
                            tidy(myPlayer.cardList);
                            mNextState = STATE_ROUND_PLAYERING;
                        }));
                        HOTween.To(pfb.transform, .3f, new TweenParms().Prop("localPosition", mnPos)
                            .OnComplete(delegate()
                        {
                            UIGrid grid = (UIGrid)(roomUi.cardGrid.GetComponent(typeof(UIGrid)));
                            if (grid == null)
                                return;
                            // The new child gets depth and name one past the current child count,
                            // matching the scheme newCard uses.
                            int length = roomUi.cardGrid.childCount + 1;
                            pfb.transform.parent = roomUi.cardGrid;
                            cardSprite.setDepthIndex(length);
                            pfb.transform.localScale = new Vector3(1f, 1f, 1f);
                            pfb.transform.localEulerAngles = new Vector3(0f, 0f, 1f);
                            pfb.name = "item" + length;
                            pfb.SetActive(false);
                            grid.enabled = true;
                        }));
                    }
                    else
                    {
                        // Side seats: shrink and move at the same time; the sprite is destroyed
                        // when the move ends.
                        HOTween.To(pfb.transform, .3f, new TweenParms().Prop("localScale", new Vector3(0f, 0f, 0f)));
                        HOTween.To(pfb.transform, .3f, new TweenParms().Prop("localPosition", mnPos)
                            .OnComplete(delegate()
                        {
                            Destroy(pfb);
                            mNextState = STATE_ROUND_PLAYERING;
                        }));
                    }
                }));
            }));
        }
        public void addPraiseEffect(Transform tf, string str)
        {

        }
        public void addSlippersEffect(Transform tf, Vector3 from, Vector3 to)
        {

        }

        public void addEggEffect(Transform tf, Vector3 from, Vector3 to)
        {

        }

        /// <summary>
        /// Turns a rank value into the sound name. Values 0 to 7 become "3" to "10" (number + 3),
        /// then 8 to 12 map to j, q, k, a and "2". Any other value gives an empty name.
        /// </summary>
        private string NumberSoundName(int number)
        {
            string ssName = string.Empty;
            if (number < 8)
            {
                ssName = number + 3 + string.Empty;
            }
            else if (number == 12)
            {
                ssName = "2";
            }
            else if (number == 11)
            {
                ssName = "a";
            }
            else if (number == 10)
            {
                ssName = "k";
            }
            else if (number == 9)
            {
                ssName = "q";
            }
            else if (number == 8)
            {
                ssName = "j";
            }
            return ssName;
        }
        /// <summary>
        /// Picks a voice clip by pattern type, with a random variant where there are several, and
        /// appends the sex and the language id. Types 0 and 1 use the rank name, e.g. type 1 with
        /// rank 11 gives "Audio/twain/aa_" plus a variant from 1 to 3. Types 2 to 6 use fixed
        /// pattern clips. The language and cardlist arguments are not read; languageStr is used
        /// instead.
        /// </summary>
        public void playSoundEffect(int cardType, int cardNumber, int sex, int cardCount, int language, List<Card> cardlist)
        {
            string musicName = string.Empty;
            switch (cardType)
            {
                case 0:
                    int dan = UnityEngine.Random.Range(1, 4);
                    musicName = "Audio/sola/" + NumberSoundName(cardNumber) + "_" + dan;
                    break;
                case 1:
                    int dui = UnityEngine.Random.Range(1, 4);
                    string ssName = NumberSoundName(cardNumber);
                    musicName = "Audio/twain/" + ssName + ssName + "_" + dui;
                    break;
                case 2:
                    // Type 2 uses a separate clip when more than five cards are played.
                    musicName = "Audio/cardType/";
                    if (cardCount > 5)
                    {
                        musicName += "changshun_1";
                    }
                    else
                    {
                        musicName += "shunzi_1";
                    }
                    break;
                case 3:
                    musicName = "Audio/cardType/liandui_1";
                    break;
                case 4:
                    // Type 4 has clips only for 5, 4 and 3 cards; any other count leaves only the
                    // folder path, which still gets the suffix and is played.
                    musicName = "Audio/cardType/";
                    if (cardCount == 5)
                    {
                        musicName += "sandai_3";
                    }
                    else if (cardCount == 4)
                    {
                        musicName += "sandaiyi_1";
                    }
                    else if (cardCount == 3)
                    {
                        musicName += "sanbudai_1";
                    }
                    break;
                case 5:
                    int plane = UnityEngine.Random.Range(1, 3);
                    musicName = "Audio/cardType/feiji_" + plane;
                    break;
                case 6:
                    int bomb = UnityEngine.Random.Range(1, 3);
                    musicName = "Audio/cardType/zhadan_" + bomb;
                    break;
            }
            // Empty only for types outside 0 to 6, which play nothing.
            if (musicName.Length > 0)
            {
                musicName += "_" + sex + "_" + languageStr();
                MyTools.PlaySound(musicName, 1f, 1f);
            }
        }
        public string languageStr()
        {
            string str = string.Empty + MyTools.languageId;
            return str;
        }
        /// <summary>
        /// Removes the first card in cList with the same type and number; identity and id are not
        /// compared. Only one match is removed per call, so duplicates in reCard's list remove
        /// duplicates one for one.
        /// </summary>
        public void removeCard(List<Card> cList, Card reCard)
        {
            for (int i = 0; i < cList.Count; i++)
            {
                Card compareCard = cList[i];
                if (compareCard.type == reCard.type)
                {
                    if (compareCard.number == reCard.number)
                    {
                        cList.Remove(compareCard);
                        break;
                    }
                }
            }
        }
        public void removeCardList(List<Card> cList, List<Card> reCardList)
        {
            for (int i = 0; i < reCardList.Count; i++)
            {
                Card reCard = reCardList[i];
                removeCard(cList, reCard);
            }
        }
        /// <summary>
        /// Puts a player's play on the table. The played cards leave that player's hand list, and
        /// the play becomes the table pattern. Depending on the flags, a sound and a pattern effect
        /// follow. Then the cards are drawn in front of the player, the local grid drops them, and
        /// the player's play fields are reset for the next turn.
        /// </summary>
        public void refreshDesktop(PlayerData playUser, bool isPlaySound, bool isEffect)
        {
            removeCardList(playUser.cardList, playUser.playCardList);
            // The table pattern isPlayCard compares against is set from here only (and from the
            // reconnect replay), so it always holds the last non-empty play.
            playCardType = playUser.myPlayCardType;
            playCardNumber = playUser.myPlayCardNumber;
            playCardCount = playUser.myPlayCardCount;
            if (isPlaySound)
            {
                playSoundEffect(playCardType, playCardNumber, playUser.Sex, playUser.playCardList.Count, playUser.language, playUser.playCardList);
            }
            // Only types 2, 3, 5 and 6 have an effect; the position depends on whether the player
            // sits in the down seat, the up seat or the local seat. Only the type 6 effect is kept
            // in effectObList, and only it also vibrates the device.
            if (isEffect)
            {
                int cardlength = playUser.playCardList.Count;
                if (playCardType == 3)
                {
                    GameObject pfb = (GameObject)Instantiate(Resources.Load("Prefabs/liandui"));
                    pfb.transform.parent = roomUi.effectPanel;
                    pfb.transform.localScale = new Vector3(1f, 1f, 1f);
                    if (playerSedIds[1] == playUser.UserId)
                    {
                        pfb.transform.localPosition = new Vector3(373f, 100f, 0f);
                    }
                    else if (playerSedIds[2] == playUser.UserId)
                    {
                        pfb.transform.localPosition = new Vector3(-373f, 100f, 0f);
                    }
                    else
                    {
                        pfb.transform.localPosition = new Vector3(0f, -82f, 0f);
                    }
                    if (isPlaySound)
                    {
                        string musicName = "Audio/sound/jionTwain";
                        MyTools.PlaySound(musicName, 1f, 1f);
                    }
                }
                else if (playCardType == 5)
                {
                    GameObject pfb = (GameObject)Instantiate(Resources.Load("Prefabs/feijidaichibang"));
                    pfb.transform.parent = roomUi.effectPanel;
                    pfb.transform.localScale = new Vector3(1f, 1f, 1f);
                    if (playerSedIds[1] == playUser.UserId)
                    {
                        pfb.transform.localPosition = new Vector3(72f, -90f, 1f);
                    }
                    else if (playerSedIds[2] == playUser.UserId)
                    {
                        pfb.transform.localPosition = new Vector3(-669f, -90f, 1f);
                    }
                    else
                    {
                        pfb.transform.localPosition = new Vector3(-297f, -270f, 1f);
                    }
                    if (isPlaySound)
                    {
                        string musicName = "Audio/sound/jionThree";
                        MyTools.PlaySound(musicName, 1f, 1f);
                    }
                }
                else if (playCardType == 6)
                {
                    GameObject pfb = (GameObject)Instantiate(Resources.Load("Prefabs/zhadan"));
                    pfb.transform.parent = roomUi.effectPanel;
                    pfb.transform.localScale = new Vector3(1f, 1f, 1f);
                    if (playerSedIds[1] == playUser.UserId)
                    {
                        pfb.transform.localPosition = new Vector3(373f, 100f, 0f);
                    }
                    else if (playerSedIds[2] == playUser.UserId)
                    {
                        pfb.transform.localPosition = new Vector3(-373f, 100f, 0f);
                    }
                    else
                    {
                        pfb.transform.localPosition = new Vector3(0f, -82f, 0f);
                    }
                    if (isPlaySound)
                    {
                        string musicName = "Audio/sound/bomb";
                        MyTools.PlaySound(musicName, 1f, 1f);
                    }
                    MyTools.Vibrate();
                    effectObList.Add(pfb);
                }
                else if (playCardType == 2)
                {
                    GameObject pfb = (GameObject)Instantiate(Resources.Load("Prefabs/shunzi_"));
                    pfb.transform.parent = roomUi.effectPanel;
                    pfb.transform.localScale = new Vector3(1f, 1f, 1f);
                    // Shifts the up-seat effect by 12.5 units for each card beyond five: a
                    // seven-card play moves it 25 units to the right.
                    float addX = (cardlength - 5) * 12.5f;
                    if (playerSedIds[1] == playUser.UserId)
                    {
                        pfb.transform.localPosition = new Vector3(84f, -80f, 1f);
                    }
                    else if (playerSedIds[2] == playUser.UserId)
                    {
                        pfb.transform.localPosition = new Vector3(-660f + addX, -80f, 1f);
                    }
                    else
                    {
                        pfb.transform.localPosition = new Vector3(-290f, -267f, 1f);
                    }
                    if (isPlaySound)
                    {
                        string musicName = "Audio/sound/jionTwain";
                        MyTools.PlaySound(musicName, 1f, 1f);
                    }
                }
            }
            roomUi.addPlayCard(playUser.UserId, playUser.playCardList, playerSedIds[1] == playUser.UserId);
            if (playUser.UserId == myPlayer.UserId)
            {
                reMoveHandCard(playUser.playCardList);
            }
            // Resets the player's play fields so isPlayCard starts clean on the next turn; the
            // count resets to 1 rather than -1.
            playUser.myPlayCardType = -1;
            playUser.myPlayCardNumber = -1;
            playUser.myPlayCardCount = 1;
            playUser.playCardList.Clear();
        }

        /// <summary>
        /// True when the current slide range covers a card that was already selected.
        /// slideCheckedCardAi then leaves the selection alone.
        /// </summary>
        public bool isChecked = false;
        /// <summary>
        /// Replaces the current selection with the first result of CardLogic.ChooseStraight; a null
        /// result keeps it.
        /// </summary>
        public void addCardCheckedAi()
        {
            List<Card> cardList = CardLogic.ChooseStraight(myPlayer);
            if (cardList != null)
            {
                roomUi.restoreHandCard();
                myPlayer.playCardList.Clear();
                roomUi.storeHandCard(cardList);
            }
        }
        /// <summary>
        /// Replaces the current selection with CardLogic.ChooseTwain's pick against the table
        /// pattern; an empty result keeps it.
        /// </summary>
        public void addCardCheckTwain()
        {
            List<Card> cardList = CardLogic.ChooseTwain(myPlayer, playCardType, playCardNumber);
            if (cardList.Count > 0)
            {
                roomUi.restoreHandCard();
                myPlayer.playCardList.Clear();
                roomUi.storeHandCard(cardList);
            }
        }
        /// <summary>
        /// Runs at the end of a slide. The shadowed cards are collected from right to left and
        /// sorted. If they form no valid pattern, CardLogic.SlideChooseCard narrows them. When a
        /// result exists and nothing is selected yet, every shadow and earlier raise is cleared and
        /// the result becomes the selection.
        /// </summary>
        public void slideCheckedCardAi()
        {
            if (!isChecked)
            {
                List<Card> cardList = new List<Card>();
                for (int i = roomUi.cardGrid.transform.childCount - 1; i >= 0; i--)
                {
                    Transform tf = roomUi.cardGrid.transform.GetChild(i);
                    CardChecked cSprite = tf.gameObject.GetComponent<CardChecked>();
                    if (cSprite.isShadow)
                    {
                        cardList.Add(cSprite.cardSprite.card);
                    }
                }
                CardLogic.cardListSort(cardList);
                if (CardLogic.PlayCardTypes(cardList) < 0)
                {
                    cardList = CardLogic.SlideChooseCard(cardList);
                }
                if (cardList != null)
                {
                    if (myPlayer.playCardList.Count == 0)
                    {
                        for (int i = 0; i < roomUi.cardGrid.transform.childCount; i++)
                        {
                            Transform tf = roomUi.cardGrid.transform.GetChild(i);
                            CardChecked cSprite = (CardChecked)(tf.GetComponent(typeof(CardChecked)));

                            cSprite.isShadow = false;
                            cSprite.cardSprite.unShowShadow();
                            if (cSprite.getIsChecked)
                            {
                                cSprite.restore();
                            }
                        }
                        myPlayer.playCardList.Clear();
                        roomUi.storeHandCard(cardList);
                    }
                }
            }
        }
        /// <summary>
        /// Called as the finger enters a card. The range runs from the first card touched to this
        /// one by grid id, and every card inside it gets touchEnter. Dragging from id 3 to id 7
        /// marks 3 to 7 whichever way the finger moves. The choose2 sound plays once, when the
        /// second card joins.
        /// </summary>
        public void addCardCheckedList(CardChecked cardChecked)
        {
            if (cardCheckedList.Count == 0)
            {
                isPlayChooseSound = true;
            }
            isChecked = false;
            cardCheckedList.Add(cardChecked);
            CardChecked cs1 = cardCheckedList[0];
            CardChecked cs2 = cardChecked;
            int minNumber = cs1.id < cs2.id ? cs1.id : cs2.id;
            int maxNumber = cs1.id < cs2.id ? cs2.id : cs1.id;
            for (int i = roomUi.cardGrid.transform.childCount - 1; i >= 0; i--)
            {
                Transform tf = roomUi.cardGrid.transform.GetChild(i);
                CardChecked handCard = tf.gameObject.GetComponent<CardChecked>();
                if (handCard.id >= minNumber && handCard.id <= maxNumber)
                {
                    if (handCard.getIsChecked)
                    {
                        isChecked = true;
                    }
                    handCard.touchEnter();
                }
            }
            if (cardCheckedList.Count == 2 && isPlayChooseSound)
            {
                MyTools.PlaySound("Audio/sound/choose2", 1f, 1f);
                isPlayChooseSound = false;
            }
        }

        /// <summary>
        /// Called as the finger leaves a card. The range is rebuilt from the first and last
        /// remaining entries, and cards outside it are released. When the list becomes empty,
        /// nothing is recomputed.
        /// </summary>
        public void reCardCheckedList(CardChecked cardChecked)
        {
            cardCheckedList.Remove(cardChecked);
            if (cardCheckedList.Count > 0)
            {
                isChecked = false;
                CardChecked cs1 = cardCheckedList[0];
                CardChecked cs2 = cardCheckedList[cardCheckedList.Count - 1];
                int minNumber = cs1.id < cs2.id ? cs1.id : cs2.id;
                int maxNumber = cs1.id < cs2.id ? cs2.id : cs1.id;
                for (int i = roomUi.cardGrid.transform.childCount - 1; i >= 0; i--)
                {
                    Transform tf = roomUi.cardGrid.transform.GetChild(i);
                    CardChecked handCard = tf.gameObject.GetComponent<CardChecked>();
                    if (handCard.id < minNumber || handCard.id > maxNumber)
                    {
                        handCard.unTouch();
                    }
                    else
                    {
                        if (handCard.getIsChecked)
                        {
                            isChecked = true;
                        }
                    }
                }
            }
        }
        public void readyShareRoom()
        {
            GameClient.ReadyShareRoom();
        }
        public void clearRoomd()
        {
            roomUi.invitationButton.SetActive(false);
            roomUi.readyButton.SetActive(true);
        }
        /// <summary>
        /// Fills the help text: [0] with the fifteen wording when cardCount is 15 and the sixteen
        /// wording otherwise, [1] with the add-up or limit-one wording from isBombPlus. It also
        /// updates the room id and the "game current/max" labels.
        /// </summary>
        public void roomdText()
        {
            string str = string.Empty;
            if(game.cardCount == 15)
            {
                str = helpTile.Replace("[0]", "十五");
            }
            else
            {
                str = helpTile.Replace("[0]", "十六");
            }
            if(game.isBombPlus)
            {
                str = str.Replace("[1]", "累加");
            }
            else
            {
                str = str.Replace("[1]", "限一");
            }
            roomUi.helpLabel.text = str;
            roomUi.roomdIdLabel.text = game.shareRoomdId + string.Empty;
            roomUi.roomdCountLabel.text = "第" + game.curGameCount + "/" + game.gameCountMax + "局";
        }
        /// <summary>
        /// Sorts the list, then gives each grid child the card at the same index in
        /// myPlayer.cardList and attaches a CardChecked with that index, so sprite order follows
        /// sorted hand order. The grid must not hold more children than the hand list has cards.
        /// </summary>
        public void tidy(List<Card> cardList)
        {
            CardLogic.cardListSort(cardList);
            for (int i = roomUi.cardGrid.childCount - 1; i >= 0; i--)
            {
                Card card = myPlayer.cardList[i];
                Transform tf = roomUi.cardGrid.GetChild(i);
                CardSprite cardSprite = tf.GetComponent<CardSprite>();
                cardSprite.InitCard(card);
                CardChecked cSprite = tf.gameObject.AddComponent<CardChecked>();
                cSprite.inIt(this, i);
            }
        }
        /// <summary>
        /// Selects the whole hand and sends it through the normal button path, so isPlayCard still
        /// validates it.
        /// </summary>
        public void automaticPay()
        {
            myPlayer.playCardList = new List<Card>(myPlayer.cardList.ToArray());
            buttonPay();
        }
        /// <summary>
        /// Sends the selected cards only when isPlayCard accepts them. The pattern isPlayCard
        /// computed goes with them, and the buttons are hidden until the reply. A rejected
        /// selection shows the reason isPlayCard wrote into the prompt label.
        /// </summary>
        public void buttonPay()
        {
            if (isPlayCard(myPlayer))
            {
                byte[] cardIDs = new byte[myPlayer.playCardList.Count];
                for (int i = 0; i < myPlayer.playCardList.Count; i++)
                {
                    Card card = myPlayer.playCardList[i];
                    cardIDs[i] = (byte)card.id;
                }
                GameClient.Play((byte)myPlayer.myPlayCardType, (byte)myPlayer.myPlayCardCount, (byte)myPlayer.myPlayCardNumber, cardIDs, myPlayer.isPlay);
                roomUi.showButtonGird(false, false);
                roomUi.promptLabel.gameObject.SetActive(false);
            }
            else
            {
                roomUi.promptLabel.gameObject.SetActive(true);
            }
        }
        public void buttonReelect()
        {
            roomUi.restoreHandCard();
            myPlayer.playCardList.Clear();
        }

        /// <summary>
        /// Shows the next hint, wrapping around: with three candidates successive presses select 0,
        /// 1, 2, 0. Each press first returns the hand to its unselected layout.
        /// </summary>
        public void buttonPress()
        {
            if (prompCard.Count > 0)
            {
                CardList cardList = prompCard[prompCardId];
                if ((prompCardId += 1) == prompCard.Count)
                {
                    prompCardId = 0;
                }
                roomUi.restoreHandCard();
                myPlayer.playCardList.Clear();
                roomUi.storeHandCard(cardList.cardList);
            }
        }

        /// <summary>
        /// Shows the lobby and hides this panel's parent, which runs OnDisable and its cleanup.
        /// </summary>
        public void exit()
        {
            roomUi.GameLobbyPanel.SetActive(true);
            this.transform.parent.gameObject.SetActive(false);
        }
        /// <summary>
        /// A player in playerDict asks the server to leave and exits when responseLeave confirms;
        /// otherwise the panel closes directly.
        /// </summary>
        public void exitRoom()
        {
            if (playerDict.ContainsKey(myPlayer.UserId))
            {
                GameClient.LeaveRoom();
            }
            else
            {
                exit();
            }

        }
        /// <summary>
        /// Clears everything from the last game (UI, selection, hints and table pattern),
        /// reinitialises every player and requests STATE_ROUND_WAIT. Callers that need another
        /// state write mNextState after calling it.
        /// </summary>
        void again()
        {
            roomUi.clearAg();
            cardCheckedList.Clear();
            cardListMain.Clear();
            prompCard.Clear();
            prompCardId = 0;
            playCardType = 0;
            playCardNumber = 0;
            playCardCount = 0;
            roomUi.invitationButton.SetActive(false);
            roomUi.readyButton.SetActive(false);
            foreach (PlayerData user in playerDict.Values)
            {
                user.Init();
            }
            mNextState = STATE_ROUND_WAIT;
        }
        /// <summary>
        /// After a room closes this asks for the final share log; otherwise it starts the next game
        /// and sends ready straight away.
        /// </summary>
        public void againEven()
        {
            if (isCloseShareRoom)
            {
                roomUi.loadingOb.SetActive(true);
                GameClient.GetShareLog2(1, game.shareRoomdId);
            }
            else
            {
                again();
                readyShareRoom();
            }
        }
        /// <summary>
        /// Decides whether the local selection may be played, filling its pattern through
        /// CardLogic.PlayCardType. A leader may play any recognised pattern. A follower may play a
        /// bomb (type 6) over any other pattern, a bigger bomb over a bomb, or the same type with a
        /// higher rank and the same count. Every refusal except the bomb-over-bomb case writes a
        /// reason into the prompt label.
        /// </summary>
        public bool isPlayCard(PlayerData user)
        {
            if (user.playCardList.Count > 0)
            {
                CardLogic.cardListSort(user.playCardList);
                user.myPlayCardType = CardLogic.PlayCardType(user);
            }
            else
            {
                // An empty selection gets pattern -1, which no branch below accepts.
                user.myPlayCardType = -1;
                user.myPlayCardNumber = -1;
            }
            if (!user.isPlay)
            {
                if (playCardType == 6)
                {
                    if (user.myPlayCardType == 6 && user.myPlayCardNumber > playCardNumber)
                    {
                        return true;
                    }
                }
                else
                {
                    if (user.myPlayCardType == 6)
                    {
                        return true;
                    }
                    else if (user.myPlayCardType == playCardType)
                    {
                        if (user.myPlayCardNumber > playCardNumber)
                        {
                            if (user.myPlayCardCount == playCardCount)
                            {
                                // When the next player has one card left, a single must have the
                                // same rank as the first card in the hand list, otherwise it is
                                // refused with its own message.
                                if (user.myPlayCardType == 0 && playerDict[playerSedIds[1]].isAlone)
                                {
                                    Card card = user.cardList[0];
                                    if (user.myPlayCardNumber == card.number)
                                    {
                                        return true;
                                    }
                                    else
                                    {
                                        roomUi.promptLabel.text = "下家报单请出最大的牌";
                                        return false;
                                    }
                                }
                                else
                                {
                                    return true;
                                }
                            }
                            else
                            {
                                roomUi.promptLabel.text = "顺子牌数不对";
                            }
                        }
                        else
                        {
                            roomUi.promptLabel.text = "牌小了";
                        }
                    }
                    else
                    {
                        roomUi.promptLabel.text = "牌型错误";
                    }
                }
            }
            else
            {
                // A leader's unrecognised selection is marked with 255 and refused.
                if (user.myPlayCardType < 0)
                {
                    user.myPlayCardType = 255;
                    roomUi.promptLabel.text = "出牌不符合规则";
                    return false;
                }
                else
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Adds one card sprite to the grid, named and layered by its position (child count + 1),
        /// starting 600 units below so the grid pulls it into the hand; does nothing if the
        /// transform has no UIGrid.
        /// </summary>
        void newCard(Transform tf, Card card)
        {
            UIGrid grid = (UIGrid)(tf.GetComponent(typeof(UIGrid)));
            if (grid == null)
                return;
            int length = tf.childCount + 1;
            GameObject pfb = (GameObject)Instantiate(Resources.Load("Prefabs/Sprite (card)"));
            pfb.transform.parent = tf;
            CardSprite cardSprite = pfb.GetComponent<CardSprite>();
            cardSprite.InitCard(card, length);
            pfb.transform.localScale = new Vector3(1f, 1f, 1f);
            pfb.transform.localPosition = new Vector3(0f, -600f, 0f);
            pfb.name = "item" + length;
            grid.enabled = true;
        }
        /// <summary>
        /// Destroys the grid sprites whose card id is in the list. Unity destroys objects at the
        /// end of the frame, so childCount still includes them until then.
        /// </summary>
        void reMoveHandCard(List<Card> cards)
        {
            Transform tf = roomUi.cardGrid;
            UIGrid grid = tf.GetComponent<UIGrid>();
            int length = tf.childCount;
            for (int i = tf.childCount - 1; i >= 0; i--)
            {
                Transform child = tf.GetChild(i);
                CardSprite sprite = child.GetComponent<CardSprite>();
                foreach (Card reCard in cards)
                {
                    if (sprite.card.id == reCard.id)
                    {
                        Destroy(child.gameObject);
                        length--;
                        break;
                    }
                }
            }
            grid.enabled = true;
        }
        private void filterCode(byte code)
        {

        }

        /// <summary>
        /// When the current track stops, moves on to the next of five lobby tracks, wrapping 5 back
        /// to 1.
        /// </summary>
        public void playMusiz()
        {
            if (!MyTools.isMusicPlaying)
            {
                curMusizId++;
                if (curMusizId > 5)
                {
                    curMusizId = 1;
                }
                string curMusicName = "Audio/Music/Lobby_" + curMusizId;
                if (MyTools.curMusicName != curMusicName)
                {
                    MyTools.PlayMusic(curMusicName, false);
                }
            }
        }

        /// <summary>
        /// Mutes game audio and starts the progress bar at once, but the phone recording only after
        /// 200 ms.
        /// </summary>
        public void startRecord()
        {
            MyTools.audioMute(true);
            curTime = Time.time;
            roomUi.recordAudioSprite.fillAmount = 0;
            roomUi.recordAudioSprite.transform.parent.gameObject.SetActive(true);
            GlobalManager.setTimeout(startPhoneRecord, 200);
        }

        void startPhoneRecord()
        {
            YayaPhoneInput.getInstance().startRecord();
        }

        /// <summary>
        /// Cancels the delayed start first, so a release within 200 ms starts no recording. The
        /// upload callback is set before stopping, so the upload result comes back to
        /// uploadFileBack.
        /// </summary>
        public void stopRecord()
        {
            GlobalManager.removeTimeout(startPhoneRecord);
            roomUi.recordAudioSprite.fillAmount = 0;
            roomUi.recordAudioSprite.transform.parent.gameObject.SetActive(false);
            YayaPhoneInput.getInstance().uploadFileBack = uploadFileBack;
            YayaPhoneInput.getInstance().stopRecord();
            MyTools.audioMute(false);
        }
        /// <summary>
        /// Sends the uploaded voice file's path and the recorded length as a chat message.
        /// </summary>
        public void uploadFileBack(string path)
        {
            GameClient.RaiseChatSpeech(path, YayaPhoneInput.getInstance().recordTime, 0);
        }

        /// <summary>
        /// Turns off every frame's voice indicator, then turns it on for one player for the given
        /// seconds, so only one plays at a time.
        /// </summary>
        public void playAction(int id, int seconds)
        {
            foreach (PlayerData user in playerDict.Values)
            {
                roomUi.playerFrameSetSound(user.UserId, false, 0);
            }
            roomUi.playerFrameSetSound(id, true, seconds);
        }

        /// <summary>
        /// Builds the invite text from the room's game count, card count and bomb setting, and
        /// shares it with a link carrying the share room id.
        /// </summary>
        public void shareText()
        {
            int gameCount = game.gameCountMax;
            string title = "我在来米跑得快：" + gameCount + "局，";
            if (game.cardCount == 15)
            {
                title += "15张牌，";
            }
            else
            {
                title += "16张牌，";
            }
            if (game.isBombPlus)
            {
                title += "炸弹累加，";
            }
            else
            {
                title += "炸弹限一，";
            }
            string msg = title + "速度来加入吧！";
            string shareurl = "http://a.mlinks.cc/YOUR_MLINK_KEY?roomId=" + game.shareRoomdId + "&myCode=0";
            string stitle = "来米跑得快(房号：" + game.shareRoomdId + ")";
            SharePanel.InitCallback().shareUrl(shareurl, stitle, msg, string.Empty);
        }

        public void shareImg()
        {
            SharePanel.InitCallback().shareImg();
        }

        /// <summary>
        /// strId is a seat index from 0 to 2 into playerSedIds; it opens the info frame only if
        /// that seat holds a known player.
        /// </summary>
        public void showIp(string strId)
        {
            int seat = int.Parse(strId);
            int userId = playerSedIds[seat];
            if (playerDict.ContainsKey(userId))
            {
                PlayerData user = playerDict[userId];
                roomUi.IPLabelName.setEmojiText(user.NickName);
                roomUi.IPLabel.text = "IP地址：" + user.ip;
                roomUi.IPFrameHead.mainTexture = roomUi.playerFrameHead(userId);
                roomUi.IPLabel.transform.parent.gameObject.SetActive(true);
            }
        }
    }
}
