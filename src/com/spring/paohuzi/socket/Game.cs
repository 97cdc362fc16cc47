/*
 * Holds client-wide game state as a lazily created singleton and wires it to the PhotonClient
 * connection layer. The constructor loads the message table, computes the UI scale from the
 * screen, registers event and operation-result listeners, and assigns the connect, reconnect and
 * disconnect callbacks. Server replies then flow into the handlers, which fill the share-room
 * lists, the current room's settings and myPlayer. The prompt helpers drive fixed children of the
 * scene's PromptPanel object. loginPanel must be assigned before any handler reaches goCover or
 * connectLoading, since both dereference it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using com.spring.paohuzi.domain;
using ALMETRA;
using ALMETRA.Operations;
using System;

namespace com.spring.paohuzi.socket
{
    public class Game
    {
        public Dictionary<int, ShareRoomdData> shareRoomdDict = new Dictionary<int, ShareRoomdData>();
        public List<ShareRoomdData> joinRoomList = new List<ShareRoomdData>();
        public List<ShareRoomdData> createdRoomList = new List<ShareRoomdData>();

        public float designWidth = 1280, designHeight = 768;

        public Dictionary<int, string> messageDict;

        public LoginPanel loginPanel;

        /// <summary>
        /// Created on first access. Because the constructor registers listeners and reads Screen,
        /// PhotonClient and the Unity Screen must be usable at that moment.
        /// </summary>
        public static Game game
        {
            get
            {
                if (_inst == null)
                {
                    _inst = new Game();
                }
                return _inst;
            }
        }
        public PlayerData myPlayer;

        public Dictionary<int, TaskData> taskDict = new Dictionary<int, TaskData>();
        /// <summary>
        /// Room data keyed by int. roomdDataKeys holds the same keys sorted ascending and is
        /// rebuilt by getShareRoom, so callers can walk roomdData in key order.
        /// </summary>
        public Hashtable roomdData = new Hashtable();
        public System.Collections.ArrayList roomdDataKeys = new System.Collections.ArrayList();
        public Dictionary<int, int> roomdScore = new Dictionary<int, int>();
        public int delayTime = 0;
        public float scaleScene = 1;
        public bool isTalkText;
        public bool isReconnect = false;
        /// <summary>
        /// createRoomdId and joinRoomdId are set by getShareRoom, falling back to 0 when the
        /// matching list is empty. shareRoomdId is set by createShareRoomBack.
        /// </summary>
        public int createRoomdId = 0;
        public int joinRoomdId = 0;
        public int shareRoomdId = 0;
        /// <summary>
        /// Starts at 16 and is overwritten from key 4 of the room properties on every successful
        /// create or join reply.
        /// </summary>
        public int cardCount = 16;
        public string noticesStr;
        public int roomdUserId;
        public int gameCountMax;
        public int curGameCount;
        public bool isBombPlus;
        public int backMoney;

        public const int channelId = 1;

        public const float versionCode = 1.7f;


        private static Game _inst;

        public Game()
        {
            messageDict = DataXml.MessageDict();
            myPlayer = new PlayerData();

            //计算放缩比例
            if ((float)(Screen.height) / (float)(Screen.width) > 0.7)
            {
                // Taller screens (height/width above 0.7) scale by width: 1024x768 has ratio 0.75
                // and gives 1024/1280 = 0.8. Wider screens scale by height: 1920x1080 has ratio
                // 0.5625 and gives 1080/768 = 1.40625.
                scaleScene = (float)Screen.width / designWidth;
            }
            else
            {
                scaleScene = (float)Screen.height / designHeight;
            }

            //event事件
            PhotonClient.addEvtListener(EventCode.PropertiesChanged, eventPropertiesChanged);
            PhotonClient.addEvtListener(EventCode.Response, eventResponse);
            PhotonClient.addEvtListener(EventCode.GetNotices, eventGetNotices);
            PhotonClient.addEvtListener(EventCode.RefundShareRoom, eventRefundShareRoom);
            //result事件
            PhotonClient.addOpListener(OperationCode.LogOut, logOut);
            PhotonClient.addOpListener(OperationCode.GetShareRoom, getShareRoom);
            PhotonClient.addOpListener(OperationCode.LoginNew, loginCallback);
            PhotonClient.addOpListener(OperationCode.CreateShareRoom, createShareRoomBack);
            PhotonClient.addOpListener(OperationCode.JoinShareRoom, joinShareRoomBack);

            // doConnect hides the loading overlay before logging in, while doReConnect logs in and
            // leaves the overlay alone. Both set PhotonClient.isNeedConnect to true.
            PhotonClient.doConnect = () =>
            {
                connectLoading(false);
                PhotonClient.isNeedConnect = true;
                UserClient.login();
            };
            PhotonClient.doReConnect = () =>
            {
                UserClient.login();
                PhotonClient.isNeedConnect = true;
            };
            PhotonClient.doReDisConnect = () =>
            {
                connectLoading(true);
            };
            // The prompt's button calls a method named reConnect by name on loginPanel, so
            // LoginPanel needs a method with that name.
            PhotonClient.doReDisConnectFive = () =>
            {
                connectLoading(false);
                commonPrompt("连接游戏失败，请检测您的网络或继续连接。", "reConnect",loginPanel);
            };
            
            // Hides the loading overlay and returns to the cover view.
            PhotonClient.doDisConnect = () =>
            {
                connectLoading(false);
                goCover();
            };
        }
        public static int firstCardId = 2;
        //action
        private void goCover()
        {
            // Calls loginPanel.goCover only when the login panel is inactive, so a disconnect
            // while the login screen is already showing leaves it as it is.
            if (loginPanel.gameObject.activeSelf == false)
            {
                loginPanel.goCover();
            }
        }
        private void eventRefundShareRoom(PhotonData data)
        {
            // The refund amount is read from the ActorNr parameter slot.
            backMoney = data.getInt(ParameterCode.ActorNr);
        }

        private void eventGetNotices(PhotonData data)
        {
        }

        private void eventPropertiesChanged(PhotonData data)
        {
            // Only the Properties sub-data is parsed into myPlayer; the outer data is not.
            PhotonData playerProperties = data.getData(ParameterCode.Properties);
            myPlayer.parse(playerProperties);
        }

        public void eventResponse(PhotonData data)
        {
            string message = data.getString(ParameterCode.Text);
            byte type = data.getByte(ParameterCode.Type);
            // Only type 1 is acted on: the message is shown, the view returns to cover and the
            // connection is dropped. Any other type is ignored.
            if (type == 1)
            {
                commonPrompt(message);
                goCover();
                PhotonClient.disConnect();
            }
        }

        void getShareRoom(int code, PhotonData data)
        {
            // On a non-Ok code nothing changes, so the lists and room ids keep their old values.
            // On Ok both lists are cleared first, so a reply without ItemId or ItemId2 leaves that
            // list empty.
            if (code == (int)ErrorCode.Ok)
            {
                joinRoomList.Clear();
                createdRoomList.Clear();
                if (data.has(ParameterCode.ItemId))
                {
                    Hashtable ht = data.getHashtable(ParameterCode.ItemId);
                    // Entries are looked up by integer keys 0 to Count-1. Each entry is a
                    // dictionary whose byte keys 0–4 are read with direct (int) casts, and these
                    // throw InvalidCastException if a value is boxed as another numeric type.
                    for (int i = 0; i < ht.Count; i++)
                    {
                        System.Collections.IDictionary temp = (System.Collections.IDictionary)ht[i];
                        Hashtable roomd = new Hashtable(temp);
                        ShareRoomdData data2 = new ShareRoomdData();
                        data2.roomdId = (int)roomd[(byte)0];
                        data2.totalCount = (int)roomd[(byte)1];
                        data2.round = (int)roomd[(byte)2];
                        // round is replaced by totalCount minus the received value: with
                        // totalCount 8 and 3 received, round becomes 5.
                        data2.round = data2.totalCount - data2.round;
                        data2.overTime = (int)roomd[(byte)3];
                        data2.onLineCount = (int)roomd[(byte)4];
                        createdRoomList.Add(data2);
                    }
                }
                // Same entry layout as ItemId, but fills joinRoomList.
                if (data.has(ParameterCode.ItemId2))
                {
                    Hashtable ht = data.getHashtable(ParameterCode.ItemId2);
                    for (int i = 0; i < ht.Count; i++)
                    {
                        System.Collections.IDictionary temp = (System.Collections.IDictionary)ht[i];
                        Hashtable roomd = new Hashtable(temp);
                        ShareRoomdData data2 = new ShareRoomdData();
                        data2.roomdId = (int)roomd[(byte)0];
                        data2.totalCount = (int)roomd[(byte)1];
                        data2.round = (int)roomd[(byte)2];
                        data2.round = data2.totalCount - data2.round;
                        data2.overTime = (int)roomd[(byte)3];
                        data2.onLineCount = (int)roomd[(byte)4];
                        joinRoomList.Add(data2);
                    }
                }
                if (data.has(ParameterCode.RoomProperties))
                {
                    // roomdData is replaced only when RoomProperties is present. The foreach (int
                    // key) throws if any key is not a boxed int.
                    roomdData = data.getHashtable(ParameterCode.RoomProperties);
                    roomdDataKeys.Clear();
                    foreach (int key in roomdData.Keys)
                    {
                        roomdDataKeys.Add(key);
                    }
                    // Exchange sort into ascending order. Keys {3, 1, 2} become [1, 3, 2] after
                    // the i=0 pass and [1, 2, 3] after the i=1 pass; tempi is re-read on each j,
                    // so later comparisons see earlier swaps.
                    for (int i = 0; i < roomdDataKeys.Count; i++)
                    {
                        for (int j = i + 1; j < roomdDataKeys.Count; j++)
                        {
                            int tempi = (int)roomdDataKeys[i];
                            int tempj = (int)roomdDataKeys[j];
                            if (tempi > tempj)
                            {
                                int temp = tempi;
                                roomdDataKeys[i] = tempj;
                                roomdDataKeys[j] = temp;
                            }
                        }
                    }
                }
                // The first room of each list is the one the lobby's create/join buttons return to.
                createRoomdId = createdRoomList.Count > 0 ? createdRoomList[0].roomdId : 0;
                joinRoomdId = joinRoomList.Count > 0 ? joinRoomList[0].roomdId : 0;
                // Called last, once both lists and both room ids hold their new values.
                myPlayer.broadcast();
            }
        }
        void loginCallback(int code, PhotonData data)
        {
            // The loading overlay is hidden whatever the result.
            connectLoading(false);
            if (code == (int)ErrorCode.Ok)
            {
                myPlayer.parse(data);

                // A non-empty RoomId after login marks a reconnect. This method only ever sets
                // isReconnect to true, never back to false.
                if (myPlayer.RoomId != null && myPlayer.RoomId.Length > 0)
                {
                    isReconnect = true;
                }
            }
            else
            {
                goCover();
                // The error text is the ErrorCode enum's description, and the prompt's button gets
                // no method name.
                game.commonPrompt(((ErrorCode)code).GetEnumDescription(), string.Empty);
            }
        }
        /// <summary>
        /// Reads the joined room's settings from GameProperties by byte key. Convert.ToInt32
        /// accepts any boxed numeric type. Key 3 must be a Dictionary&lt;int, int&gt; or the cast
        /// throws. Key 6 equal to 1 sets isBombPlus.
        /// </summary>
        void joinShareRoomBack(int code, PhotonData data)
        {
            if (code == (int)ErrorCode.Ok)
            {
                Hashtable gameProperties = data.getHashtable(ParameterCode.GameProperties);
                roomdUserId = System.Convert.ToInt32(gameProperties[(byte)0]);
                gameCountMax = System.Convert.ToInt32(gameProperties[(byte)1]);
                // curGameCount is gameCountMax minus the received value plus 1, capped at
                // gameCountMax. With max 8, receiving 8 gives 1, and receiving 0 gives 9, which is
                // capped to 8.
                curGameCount = gameCountMax - System.Convert.ToInt32(gameProperties[(byte)2]) + 1;
                if (curGameCount > gameCountMax) curGameCount = gameCountMax;
                roomdScore = (Dictionary<int, int>)gameProperties[(byte)3];
                cardCount = System.Convert.ToInt32(gameProperties[(byte)4]);
                isBombPlus = System.Convert.ToInt32(gameProperties[(byte)6]) == 1;
            }
        }

        /// <summary>
        /// Same parsing as joinShareRoomBack, with the same cap on curGameCount, plus shareRoomdId
        /// taken from the ActorNr parameter.
        /// </summary>
        void createShareRoomBack(int code, PhotonData data)
        {
            if (code == (int)ErrorCode.Ok)
            {
                shareRoomdId = data.getInt(ParameterCode.ActorNr);
                Hashtable gameProperties = data.getHashtable(ParameterCode.GameProperties);
                roomdUserId = System.Convert.ToInt32(gameProperties[(byte)0]);
                gameCountMax = System.Convert.ToInt32(gameProperties[(byte)1]);
                curGameCount = gameCountMax - System.Convert.ToInt32(gameProperties[(byte)2]) + 1;
                if (curGameCount > gameCountMax) curGameCount = gameCountMax;
                roomdScore = (Dictionary<int, int>)gameProperties[(byte)3];
                cardCount = System.Convert.ToInt32(gameProperties[(byte)4]);
                isBombPlus = System.Convert.ToInt32(gameProperties[(byte)6]) == 1;
            }
        }

        /// <summary>
        /// Disconnects whatever the result code.
        /// </summary>
        void logOut(int code, PhotonData data)
        {
            PhotonClient.disConnect();
        }

        /// <summary>
        /// true length(if include char ,as two)
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static int TrueLength(string str)
        {
            int tempLen = 0;
            int strLen = str.Length;
            String s = string.Empty;
            for (int i = 0; i < strLen; i++)
            {
                s = str.Substring(i, 1);
                int tempValue = System.Convert.ToChar(s);
                // Any char above 127 counts as 2: "你好a" gives 2 + 2 + 1 = 5. An empty string
                // returns 0, and a null str throws on str.Length.
                if (tempValue < 0 || tempValue > 127)
                {
                    tempLen += 2;
                }
                else
                {
                    tempLen++;
                }
            }
            return tempLen;
        }

        /// <summary>
        /// 连接游戏等待
        /// </summary>
        public void connectLoading(bool isShow)
        {
            // Child 3 of PromptPanel is the loading overlay. waitPanel is hidden on every call,
            // whether isShow is true or false. GameObject.Find returns null when no active object
            // has that name, and the next line then throws.
            GameObject Prompt = GameObject.Find("PromptPanel");
            Prompt.transform.GetChild(3).gameObject.SetActive(isShow);

            loginPanel.waitPanel.SetActive(false);
        }
        /// <summary>
        ///选择提示框
        /// </summary>
        public void choosePrompt(string text, string functionNameYes, string functionNameNo = "", MonoBehaviour target = null)
        {
            // Child 0 is the yes/no prompt; children 1 and 2 are hidden so only one prompt shows.
            // Inside it, child 0 is the label, child 1 the no button and child 2 the yes button.
            GameObject Prompt = GameObject.Find("PromptPanel");
            Prompt.transform.GetChild(1).gameObject.SetActive(false);
            Prompt.transform.GetChild(2).gameObject.SetActive(false);
            Transform heartPrompt = Prompt.transform.GetChild(0);

            heartPrompt.gameObject.SetActive(true);

            UIButton noBtn = heartPrompt.GetChild(1).GetComponent<UIButton>();
            // Clearing onClick before adding drops handlers left from an earlier prompt, so a
            // click fires only the current method. Each EventDelegate calls its method by name on
            // target, and both buttons share the same target.
            noBtn.onClick.Clear();
            EventDelegate noDele = new EventDelegate();
            noDele.target = target;
            noDele.methodName = functionNameNo;
            noBtn.onClick.Add(noDele);

            UIButton yesBtn = heartPrompt.GetChild(2).GetComponent<UIButton>();
            yesBtn.onClick.Clear();
            EventDelegate yesDele = new EventDelegate();
            yesDele.target = target;
            yesDele.methodName = functionNameYes;
            yesBtn.onClick.Add(yesDele);

            UILabel promptText = heartPrompt.GetChild(0).GetComponent<UILabel>();
            promptText.text = text;
        }
        /// <summary>
        /// 普通提示框
        /// </summary>
        public void commonPrompt(string text, string functionNameYes = "", MonoBehaviour target=null)
        {
            // Uses child 1, the single-button prompt, and hides children 0 and 2. Within child 1,
            // child 1 is the button and child 0 the label.
            GameObject Prompt = GameObject.Find("PromptPanel");
            Prompt.transform.GetChild(0).gameObject.SetActive(false);
            Prompt.transform.GetChild(2).gameObject.SetActive(false);
            Transform heartPrompt = Prompt.transform.GetChild(1);

            NGUITools.SetActive(heartPrompt.gameObject, true);

            UIButton yesBtn = heartPrompt.GetChild(1).GetComponent<UIButton>();
            yesBtn.onClick.Clear();
            EventDelegate yesDele = new EventDelegate();
            yesDele.target = target;
            yesDele.methodName = functionNameYes;
            yesBtn.onClick.Add(yesDele);

            UILabel promptText = heartPrompt.GetChild(0).GetComponent<UILabel>();
            promptText.text = text;
        }

        public void closePrompt()
        {
            // Hides children 0–2 but leaves the loading overlay at child 3 as it is.
            GameObject Prompt = GameObject.Find("PromptPanel");
            Prompt.transform.GetChild(1).gameObject.SetActive(false);
            Prompt.transform.GetChild(0).gameObject.SetActive(false);
            Prompt.transform.GetChild(2).gameObject.SetActive(false);
        }
        public bool registerBtn()
        {
            // Only carrier data or a local network counts as reachable. Otherwise message 26 from
            // messageDict is shown and false is returned.
            if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork || Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
            {
                return true;
            }
            else
            {
                commonPrompt(game.messageDict[26]);
                return false;
            }
        }

        //获取URL上的图片
        public IEnumerator _addHeadTexture(string url, UITexture tex, int sexId = 1)
        {
            // This is a coroutine, so it only runs when started through StartCoroutine. On a
            // download error tex is left unchanged. On success with a null texture, the default
            // head for sexId is loaded, e.g. sexId 2 loads Textures/head/touxiang_2.
            WWW www = new WWW(url);
            yield return www;
            if (www.error == null)
            {
                Texture2D mTex2D = www.texture;
                if (mTex2D != null)
                {
                    tex.mainTexture = mTex2D;
                }
                else
                {
                    tex.mainTexture = Resources.Load("Textures/head/touxiang_" + sexId) as Texture;
                }
            }
            // Runs on both the success and the error path.
            www.Dispose();
        }
    }
}
