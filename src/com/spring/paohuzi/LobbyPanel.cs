/*
 * Drives the lobby screen. While the panel is enabled it listens for server broadcasts and for
 * replies to room creation, room joining, record queries and invite-code binding; OnDisable
 * removes those listeners and resets the panel. Player actions such as opening a room, typing six
 * room digits or asking for records send a GameClient request and show lodingOb. The matching
 * reply handler then hides lodingOb and either switches to gameRoom or shows a prompt. Record
 * replies are grouped in game.shareRoomdDict, first by seqId and then by round, for the two
 * RecordPanel instances. Broadcast texts queue in messageList and scroll one after another through
 * a chain of HOTween tweens.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using com.spring.paohuzi.socket;
using com.spring.paohuzi.domain;
using com.spring.paohuzi.effect;
using ALMETRA.Operations;
using com.spring.garnotix.units;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using garnotix;
using garnotix.units;

namespace com.spring.paohuzi
{
    public class LobbyPanel : AccountHttp
    {
        public GameObject loginPanel;
        public GameObject calculator;//结算面板
        public GameObject createRoom;// 充值界面

        public GameObject gameRoom;

        public GameObject shopPanel;    //充值面板

        public GameObject createRoomdOb;//创建房间
        public GameObject joinRoomdOb;//加入房间
        public GameObject lodingOb;//lodingOb

        public GameObject roomButtonOb;//top 

        public UISprite createSprite;//创建按钮
        public UISprite jionSprite;//加入按钮

        public RecordPanel recordPanel_1;
        public RecordPanel recordPanel_2;

        public QLabelEffect nickNameLabel; //玩家昵称

        public UILabel moneyLabel;  //玩家芒果

        public UILabel uidLabel;    //玩家ID

        public UILabel roomdIDLabel;//加入房间输入房间ID

        public UILabel versionLabel;//版本号

        public UITexture headTexture;//玩家头像

        // marquee Light
        public UILabel messageLabel;//跑马灯控制器
        /// <summary>
        /// Marquee queue. playMessage always takes index 0 and removes it, and setMessage puts
        /// defaultNotice back whenever the queue is empty.
        /// </summary>
        public List<string> messageList = new List<string>();
        public UIInput codeInput;

        private Game game;

        private ArrayList tbles;

        /// <summary>
        /// openCreateRoom expects at least nine labels, three for each of three round options: i*3
        /// and i*3+2 show the round count and i*3+1 shows its cost.
        /// </summary>
        public List<UILabel> mangoList = new List<UILabel>();




        /// <summary>
        /// True only while a marquee tween is running. setMessage and eventMessage check it so that
        /// a new message waits in the queue instead of starting a second tween over the first.
        /// </summary>
        private bool isPlay;



        #region 赛车房间参数
        private int roomCount;//局数

        private int roomCardCount = 0;//牌数

        private int bombCount = 0;//炸弹

        private bool isSpades;//红黑3先出

        /// <summary>
        /// Room-id digits typed so far, one string per button press. A join request is sent only
        /// when it holds exactly six.
        /// </summary>
        private ArrayList roomPws = new ArrayList();
        #endregion


        private string defaultNotice = "星河棋牌平台仅提供休闲娱乐，严禁任何形式的赌博行为 !";



        void Awake()
        {


            game = Game.game;

            tbles = new ArrayList();

            // The create-room options start from values kept in MyTools, and the onClick handlers
            // below write the chosen values back there.
            roomCount = (MyTools.roomCount + 1) * 10;
            roomCardCount = MyTools.cardCount == 0 ?16:15;
            bombCount = MyTools.bombCount;
            isSpades = MyTools.threeFirst;


            versionLabel.text = "V" + Game.versionCode;

        }

        void OnEnable()
        {

            // The cover track is started only if it is not already playing, so coming back to the
            // lobby does not restart it.
            if (MyTools.curMusicName != "Audio/Music/cover_1")
            {
                MyTools.PlayMusic("Audio/Music/cover_1", true);
            }

           

            // joinShareRoomBack sends this same request again after a failed join.
            GameClient.GetShareRoom();

            // Each of the six Photon listeners added here has a matching remove in OnDisable, so
            // enabling the panel twice never leaves duplicates behind.
            PhotonClient.addEvtListener(EventCode.Message, eventMessage);

            PhotonClient.addOpListener(OperationCode.GetShareLog, responseGetShareLog);
            PhotonClient.addOpListener(OperationCode.GetShareLogDetail, responseGetShareLogDetail);

            PhotonClient.addOpListener(OperationCode.CreateShareRoom, createShareRoomBack);
            PhotonClient.addOpListener(OperationCode.JoinShareRoom, joinShareRoomBack);
            PhotonClient.addOpListener(OperationCode.SetAgentCode, setAgentCodeBack);



            // OnDisable kills every tween, including the marquee tween that would have cleared
            // this flag, so it is reset here. Otherwise setMessage would never start the marquee
            // again.
            isPlay = false;
            setMessage();


            game.myPlayer.addListener(UpPlayerData);


            // Calls setMessage on a repeating interval, so the default notice comes back whenever
            // the queue runs dry and no tween is playing.
            GlobalManager.setInterval(setMessage, 3000);

            UpPlayerData();

			// Handles a room id that SplPlugins already holds, then registers the same handler for
			// ids that arrive later.
			mLinksBack (SplPlugins.roomId);
			SplPlugins.mLinksBack = mLinksBack;

			// The refund notice from coming is shown after a short delay rather than during
			// enable.
			GlobalManager.setTimeout(coming,50);
        }




        void OnDisable()
        {
            game.myPlayer.removeListener(UpPlayerData);

            GlobalManager.removeInterval(setMessage);

            PhotonClient.removeEvtListener(EventCode.Message, eventMessage);
            PhotonClient.removeOpListener(OperationCode.CreateShareRoom, createShareRoomBack);
            PhotonClient.removeOpListener(OperationCode.JoinShareRoom, joinShareRoomBack);

            PhotonClient.removeOpListener(OperationCode.GetShareLog, responseGetShareLog);
            PhotonClient.removeOpListener(OperationCode.GetShareLogDetail, responseGetShareLogDetail);
            PhotonClient.removeOpListener(OperationCode.SetAgentCode, setAgentCodeBack);

           

            messageLabel.text = string.Empty;

            messageList.Clear();

            createRoom.SetActive(false);
            calculator.SetActive(false);
            lodingOb.SetActive(false);

            clearNumbleAll();

            recordPanel_1.clearChild();
            recordPanel_2.clearChild();
            game.shareRoomdDict.Clear();

            game.backMoney = 0;

            // HOTween.Kill with no arguments stops every HOTween tween in the scene, not only the
            // marquee.
            HOTween.Kill();


        }

        void Start() 
        {

        }

        /// <summary>
        /// Takes a room id passed in through SplPlugins. Strings shorter than six characters are
        /// ignored, and "123456" becomes shareRoomdId 123456. A non-numeric id makes int.Parse
        /// throw, and the catch only logs it.
        /// </summary>
        private void mLinksBack(string roomId)
        {
            try
            {
                if (roomId.Length >= 6)
                {
                    game.shareRoomdId = int.Parse(roomId);

                    GameClient.JoinShareRoom(game.shareRoomdId);
                    // Cleared only after the join request is sent, so the same id is not handled
                    // again on the next enable.
                    SplPlugins.roomId = string.Empty;
                    lodingOb.SetActive(true);
                }
            }
            catch (Exception ex)
            {
                LogManager.debug(ex.Message);
            }
        }
       

        /// <summary>
        /// 更新房间按钮显示与玩家信息
        /// </summary>
        void UpPlayerData()
        {
            nickNameLabel.setEmojiText(game.myPlayer.NickName);
           
            moneyLabel.text = game.myPlayer.Gold + "";

            uidLabel.text = "uid:" + game.myPlayer.UserId;

            // The room button is shown only when the player has at least one created or joined
            // room.
            if (game.createdRoomList.Count > 0 || game.joinRoomList.Count > 0)
            {
                roomButtonOb.SetActive(true);
            }
            else
            {
                roomButtonOb.SetActive(false);
            }

           
            string urlStr = game.myPlayer.AvatarUrl;
            if (urlStr.StartsWith("http://"))
            {
                StartCoroutine(game._addHeadTexture(game.myPlayer.AvatarUrl, headTexture, game.myPlayer.Sex));
            }
            else
            {
                headTexture.mainTexture = Resources.Load("Textures/head/touxiang_" + game.myPlayer.Sex) as Texture;
            }
        }

        /// <summary>
        /// 回调退出登陆
        /// </summary>
        public void evenLogout()
        {
            // The confirm action is passed as the method name string "goLoginPanel", so that
            // method must keep its name.
            game.choosePrompt(game.messageDict[11], "goLoginPanel",string.Empty, this);
        }

        /// <summary>
        /// 退出登陆
        /// </summary>
        public void goLoginPanel()
        {
            lodingOb.SetActive(true);
            UserClient.loginOut();
            WeiXingSDk.InitCallback().clearOAuth();
		}

        /// <summary>
        /// 进入商城
        /// </summary>
        public void goShop()
        {
            createRoomdOb.SetActive(false);

            // Until an agent code is bound, the invite-code input (the parent of codeInput) opens
            // instead of the shop. setAgentCodeBack fills agentCode on success, and only then does
            // this branch open shopPanel.
            if (game.myPlayer.agentCode.Length == 0)
            {
                if (game.myPlayer.myCode.Length != 0)
                {
                    codeInput.value = game.myPlayer.myCode;
                }
                else
                {
                    codeInput.value = string.Empty;
                }
  
                codeInput.transform.parent.gameObject.SetActive(true);
            }
            else
            {
                shopPanel.SetActive(true);
            }


        }

        /// <summary>
        /// 返还芒果
        /// </summary>
        public void coming()
        {
            // Shows the refund once and then zeroes backMoney, so re-enabling the lobby does not
            // repeat it.
            if (game.backMoney > 0)
            {
                string msg = "返还" + game.backMoney + "个芒果";

                PopupsMessage.PopupsMsg(msg, 2f, string.Empty);

                game.backMoney =  0;
            }
        }
        
        /// <summary>
        /// 设置跑马灯
        /// </summary>
        private void setMessage()
        {
            if (messageList.Count == 0)
            {
                messageList.Add(defaultNotice);
            }

            if (!isPlay)
            {
                playMessage();
            }
        }

        /// <summary>
        /// 广播消息
        /// </summary>
        /// <param name="data"></param>
        private void eventMessage(PhotonData data)
        {
            string msg = data.getString(ParameterCode.Text);

            // Server broadcasts join the queue behind any message still scrolling.
            messageList.Add(msg);

            if (!isPlay)
            {
                playMessage();
            }
        }

        /// <summary>
        /// 播放跑马灯
        /// </summary>
        private void playMessage()
        {
            // Cleared first; it is set to true again only if a tween starts, so an empty queue
            // leaves the marquee idle until the next setMessage or eventMessage.
            isPlay = false;

            if (messageList.Count > 0)
            {

                string msg = messageList[0];

                messageLabel.gameObject.SetActive(true);

                messageLabel.transform.localPosition = new Vector3(300, 0, 0);

                messageLabel.text = msg;

                // Removes the first equal string, which is the message at index 0 just read.
                messageList.Remove(msg);

                // The label runs from x = 300 to x = -(width + 312), a distance of label width +
                // 612. The duration is that distance divided by 120, a constant speed. E.g. label
                // width 488: target x = -800, duration 1100 * 5 / 600 ≈ 9.17.
                float width = messageLabel.width + 312;

                float duration = (width + 300) * 5 / 600;

                width = -width;

                HOTween.To(messageLabel.transform, duration, new TweenParms().Prop("localPosition", new Vector3(width, 0, 0)).Ease(EaseType.Linear)
                .OnComplete(delegate() { playMessage(); return; }));

                isPlay = true;

            }
            else
            {
                messageLabel.gameObject.SetActive(false);
            }
        }


        /// <summary>
        /// 创建房间返回
        /// </summary>
        /// <param name="code"></param>
        /// <param name="data"></param>
        private void createShareRoomBack(int code, PhotonData data)
        {
            lodingOb.SetActive(false);

            // On success the lobby hides itself and gameRoom takes over. On GoldNotEnough the
            // prompt leads to goShop, and any other code clears the typed digits.
            if (code == (int)ErrorCode.Ok)
            {
                gameObject.SetActive(false);

                gameRoom.SetActive(true);

            }
            else if (code == (int)ErrorCode.GoldNotEnough)
            {

                //室卡不足。

                game.choosePrompt("芒果不够是否充值？", "goShop", string.Empty, this);
            }
            else
            {
                game.commonPrompt("创建房间失败。","clearNumbleAll", this);
            }
        }

        /// <summary>
        /// 加入房间返回
        /// </summary>
        /// <param name="data"></param>
        private void joinShareRoomBack(int code, PhotonData data)
        { 
            lodingOb.SetActive(false);

            if (code == (int)ErrorCode.Ok)
            {
                gameObject.SetActive(false);

                gameRoom.SetActive(true);

            }
            else
            {
                string msg = string.Empty;

                GameClient.GetShareRoom();
                // A non-zero joinRoomdId means the player was returning to a known room, so the
                // text starts with "返回" instead of "加入".
                if (game.joinRoomdId != 0)
                {
                    msg = "返回";
                }
                else
                {
                    msg = "加入";
                }


                if (code == (int)ErrorCode.InvalidRoomId)
                {
                    msg += "的房间不存在";
                }
                else if (code == 93)
                {
                    msg += "的房间人数已满";
                }
                else if (code == (int)ErrorCode.RoomFull)
                {
                    msg += "的房间人数已满";
                }
                

                else
                {
                    msg += "房间失败";
                }

                game.commonPrompt(msg, "clearNumbleAll", this);

                joinRoomdOb.SetActive(false);
            }
        }

        /// <summary>
        /// 获取战绩返回
        /// </summary>
        /// <param name="code"></param>
        /// <param name="data"></param>
        private void responseGetShareLog(int code, PhotonData data)
        {
            // Rebuilt on every reply. Each row is one player's result, and rows with the same
            // seqId are merged into one ShareRoomdData keyed by userId, e.g. three rows with seqId
            // 7 give one entry holding three players.
            game.shareRoomdDict.Clear();

            Hashtable table = data.getHashtable(ParameterCode.Data);

            foreach (IDictionary dic in table.Values)
            {
                Hashtable roomTable = new Hashtable(dic);
                SharePlayerData shareLog = new SharePlayerData();
                shareLog.getShareLog(roomTable);

                if (!game.shareRoomdDict.ContainsKey(shareLog.seqId))
                {
                    ShareRoomdData shareRoomData = new ShareRoomdData();
                    shareRoomData.roomdId = shareLog.roomdId;
                    shareRoomData.seqId = shareLog.seqId;
                    shareRoomData.timeStr = shareLog.timeStr;
                    shareRoomData.splDict.Add(shareLog.userId, shareLog);
                    game.shareRoomdDict.Add(shareLog.seqId, shareRoomData);
                }
                else
                {
                    ShareRoomdData shareRoomData = game.shareRoomdDict[shareLog.seqId];
                    shareRoomData.splDict.Add(shareLog.userId, shareLog);
                }
            }

            lodingOb.SetActive(false);
            // showLoding is passed as a callback, so recordPanel_1 can show the loading overlay.
            recordPanel_1.setInit(game.shareRoomdDict, game.myPlayer.UserId,showLoding);
            recordPanel_1.gameObject.SetActive(true);
        }

        /// <summary>
        /// 获取战绩详情
        /// </summary>
        /// <param name="code"></param>
        /// <param name="data"></param>
        private void responseGetShareLogDetail(int code, PhotonData data)
        {
            Hashtable table = data.getHashtable(ParameterCode.Data);

            // The room is looked up through GameClient.curSeqId, not through the reply. If
            // curSeqId is not a seqId loaded by responseGetShareLog, nothing is shown and lodingOb
            // stays on.
            if (game.shareRoomdDict.ContainsKey(GameClient.curSeqId))
            {
                ShareRoomdData shareRoomData = game.shareRoomdDict[GameClient.curSeqId];


                foreach (IDictionary dic in table.Values)
                {
                    Hashtable roomTable = new Hashtable(dic);
                    SharePlayerData shareLogDetail = new SharePlayerData();
                    shareLogDetail.getShareLogDetail(roomTable);

                    // Rows are grouped by round inside the room's roomdDataDict. A userId already
                    // present in a round is skipped, so a repeated detail reply does not add the
                    // same player twice.
                    if (!shareRoomData.roomdDataDict.ContainsKey(shareLogDetail.round))
                    {
                        ShareRoomdData roundshareRoomData = new ShareRoomdData();
                        roundshareRoomData.roomdId = shareLogDetail.roomdId;
                        roundshareRoomData.seqId = shareLogDetail.seqId;
                        roundshareRoomData.timeStr = shareLogDetail.timeStr;
                        roundshareRoomData.round = shareLogDetail.round;
                        roundshareRoomData.splDict.Add(shareLogDetail.userId, shareLogDetail);

                        shareRoomData.roomdDataDict.Add(roundshareRoomData.round, roundshareRoomData);
                    }
                    else
                    {
                        ShareRoomdData roundshareRoomData = shareRoomData.roomdDataDict[shareLogDetail.round];

                        if (!roundshareRoomData.splDict.ContainsKey(shareLogDetail.userId))
                        {
                            roundshareRoomData.splDict.Add(shareLogDetail.userId, shareLogDetail);
                        }
                    }
                }

                lodingOb.SetActive(false);

                recordPanel_1.gameObject.SetActive(false);
                recordPanel_2.setInit(shareRoomData.roomdDataDict, game.myPlayer.UserId,null);
                recordPanel_2.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// 设置邀请码
        /// </summary>
        /// <param name="code"></param>
        /// <param name="data"></param>
        private void setAgentCodeBack(int code, PhotonData data)
        {
            lodingOb.SetActive(false);

            if (code == (int)ErrorCode.Ok)
            {
                game.commonPrompt("邀请码绑定成功。\n恭喜您获得10个芒果");
                // agentCode is taken from codeInput before the input is cleared at the end of this
                // method; moving that clear earlier would store an empty code.
                game.myPlayer.agentCode = codeInput.value;
            }
            else if (code == 19)
            {
                game.commonPrompt("无效的邀请码。");
            }
            else if (code == (int)ErrorCode.DuplicateAgentCode)
            {
                game.commonPrompt("邀请码已存在。");
            }
            else
            {
                game.commonPrompt("邀请码绑定失败。");
            }

            codeInput.value = string.Empty;
        }




        /// <summary>
        /// 打开创建房间
        /// </summary>
        public void openCreateRoom()
        {

            // With no created room, the options dialog opens. Otherwise the player re-enters the
            // existing room through CreateShareRoom with zero rounds and no option table.
            if (game.createRoomdId == 0)
            {
                createRoomdOb.SetActive(true);

                // Fills the three round options from the first three roomdDataKeys. For example,
                // if key 1 is 16 with cost 2, mangoList[3] and mangoList[5] show "16局" and
                // mangoList[4] shows "2". A round missing from roomdData leaves its labels
                // unchanged.
                for (int i = 0; i < 3; i++)
                {
                    int round = (int)game.roomdDataKeys[i];
                    if (game.roomdData.ContainsKey(round))
                    {
                        int cost = (int)game.roomdData[round];

                        UILabel uiLabel1 = mangoList[i * 3];
                        uiLabel1.text = round + "局";

                        UILabel uiLabel3 = mangoList[i * 3 + 2];
                        uiLabel3.text = round + "局";

                        UILabel uiLabel2 = mangoList[i * 3 + 1];
                        uiLabel2.text = cost+"";
                    }
                }
            }
            else
            {
                game.shareRoomdId = game.createRoomdId;

                GameClient.CreateShareRoom(0, null);
                lodingOb.SetActive(true);
            }
        }

        /// <summary>
        /// 打开加入房间
        /// </summary>
        public void openJoinRoom()
        {
            // With no joined room, the digit pad opens. Otherwise the known room is rejoined
            // directly.
            if (game.joinRoomdId == 0)
            {
                joinRoomdOb.SetActive(true);
            }
            else
            {
                game.shareRoomdId = game.joinRoomdId;

                GameClient.JoinShareRoom(game.joinRoomdId);
                lodingOb.SetActive(true);
            }
        }

        /// <summary>
        /// 创建房间
        /// </summary>
        public void createShareRoom()
        {
            // Room options go out as a table keyed by byte ParameterCodes. StartCard is
            // Game.firstCardId when isSpades is on and -1 when it is off, and hasBaodiScore is
            // always 1.
            Hashtable dict = new Hashtable();
            dict.Add((byte)ParameterCode.cardListIndrawCount, roomCardCount);

            if (isSpades)
            {
                dict.Add((byte)ParameterCode.StartCard, Game.firstCardId);
            }
            else
            {
                dict.Add((byte)ParameterCode.StartCard, -1);
            }
            
            dict.Add((byte)ParameterCode.Killcardcount, bombCount);
            dict.Add((byte)ParameterCode.hasBaodiScore, 1);
            GameClient.CreateShareRoom(roomCount, dict);
            lodingOb.SetActive(true);
        }

        public void onClickRoomCount(string str)
        {
            roomCount = int.Parse(str);
			MyTools.roomCount = roomCount;
			LogManager.debug ("MyTools.roomCount=" + roomCount);
        }

        public void onClickBombCount(string str)
        {
            bombCount = int.Parse(str);
            MyTools.bombCount = bombCount;
        }

        public void onClickRoomCardCount(string str)
        {
            roomCardCount = int.Parse(str);
            // MyTools stores 16 - value (16 as 0, 15 as 1), which Awake reads back: 0 as 16.
            MyTools.cardCount = roomCardCount;
        }

        public void onClickFirstSpades()
        {
            // Each click flips the option and stores it in MyTools.
            isSpades = !isSpades;
            MyTools.threeFirst = isSpades;
        }

        /// <summary>
        /// 加入房间输入号码
        /// </summary>
        /// <param name="str"></param>
        public void onClickNumble(string str)
        {
            // Adds a digit, rebuilds the label from every stored digit, then tries to join.
            roomPws.Add(str);
            roomdIDLabel.text = string.Empty;


            for (int i = 0; i < roomPws.Count; i++)
            {
                roomdIDLabel.text += roomPws[i];
            }

            joinShareRoom();
        }

        private void joinShareRoom()
        {
            // Fires only at exactly six digits, e.g. "0","1","2","3","4","5" gives room id 12345
            // because int.Parse drops the leading zero. A failed join clears the digits through
            // the prompt's clearNumbleAll.
            if (roomPws.Count == 6)
            {
                string pwsStr = string.Empty;
                for (int i = 0; i < roomPws.Count; i++)
                {
                    pwsStr += roomPws[i];
                }
                lodingOb.SetActive(true);

                game.shareRoomdId = int.Parse(pwsStr);

                GameClient.JoinShareRoom(game.shareRoomdId);
            }
        }

        /// <summary>
        /// 加入房间清除一个号码
        /// </summary>
        public void clearNumbleOne()
        {
            // On an empty list only the label is reset.
            if (roomPws.Count > 0)
            {
                roomPws.RemoveAt(roomPws.Count - 1);
            }

            roomdIDLabel.text = string.Empty;

            for (int i = 0; i < roomPws.Count; i++)
            {
                roomdIDLabel.text += roomPws[i];
            }
        }

        /// <summary>
        /// 加入房间--清除所有号码
        /// </summary>
        public void clearNumbleAll()
        {
            roomPws.Clear();
            roomdIDLabel.text = string.Empty;
        }

        /// <summary>
        ///打开战绩
        /// </summary>
        public void OpenRecordPanel_1()
        {
            // responseGetShareLog hides the overlay and opens recordPanel_1.
            lodingOb.SetActive(true);
            //打开自己的战绩
            GameClient.GetShareLog(10, 3);
        }

        /// <summary>
        ///等待
        /// </summary>
        public void showLoding()
        {
            lodingOb.SetActive(true);
        }

        public void createOrder()
        {
            PhotonClient.addOpListener(OperationCode.GetProduct, responseCreateOrder);
            GameClient.GetProduct();
        }

        public void setAgentCode()
        {
            // An empty input sends nothing.
            if (codeInput.value != string.Empty)
            {
                lodingOb.SetActive(true);
                GameClient.SetAgentCode(codeInput.value);
            }
        }

        private void responseCreateOrder(int code, PhotonData data)
        {
            // On code 0 the Data2 string is passed to the WeChat pay call. Any other code shows
            // the failure prompt.
            if (code == 0)
            {
                string orderSn = data.getString(ParameterCode.Data);
                string origin = data.getString(ParameterCode.Data2);

                WeiXingSDk.InitCallback().WxPay(origin);
            }
            else
            {
                game.commonPrompt("充值失败");
            }
        }
    }
}
