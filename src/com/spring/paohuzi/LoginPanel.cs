/*
 * Runs the login screen. Start shows the version, starts a repeating PhotonClient.update call,
 * restores the saved server IP and account URL, and asks for version information. doVersion then
 * offers an update or, when WeChat authorization already exists, starts WeChat login straight
 * away. Account login goes through loginSpring to doLogin; WeChat login goes from WxLogin through
 * getTokenCallBack and loginU8 to doLoginWx. Both store the token in UserClient.token and then
 * either log in on the open connection or connect to the IP shown in ipInput. loginCallback
 * handles the LoginNew reply and opens RoomPanel when the player still has a room, or the lobby
 * otherwise.
 */
using UnityEngine;
using System.Collections;
using com.spring.paohuzi.domain;
using com.spring.paohuzi.socket;
using System;
using LitJson;
using garnotix.units;
using ALMETRA.Operations;
using System.Collections.Generic;
using garnotix;
using SimpleJson;

namespace com.spring.paohuzi
{
	public class LoginPanel : AccountHttp
	{

        /// <summary>
        /// 正在连接
        /// </summary>
        public GameObject waitPanel;

        /// <summary>
        /// 版本号
        /// </summary>
        public UILabel versionLabel;

        private string userNameStr;

        private string passWordStr;

        public Dictionary<int, string> loginTypeDict;

		private Game game;

        public GameObject GameLobbyPanel;

        public GameObject RoomPanel;

        private string appUrl;


        public UIInput ipInput;

        public UIInput ipInput2;

        public UIInput ipInputpws;

         public UIInput ipInputAccountType;

		void OnEnable ()
		{


           
            // game is null only on the first enable, so the Game link and loginTypeDict are set up
            // once.
            if (game == null)
            {
                game = Game.game;
                game.loginPanel = gameObject.GetComponent<LoginPanel> ();
                loginTypeDict = DataXml.LoginTypeDict();
            }
			if (MyTools.curMusicName != "Audio/Music/cover_1") {
				MyTools.PlayMusic ("Audio/Music/cover_1", true);
			}

			PhotonClient.addOpListener (OperationCode.LoginNew, loginCallback);


            // Saved credentials prefill the inputs. doLogin saves them again only after a
            // successful account login.
            userNameStr = SaveManager.GetUserName();
            passWordStr = SaveManager.GetPassWord();

            ipInput2.value = userNameStr;
            ipInputpws.value = passWordStr;


		}



		void OnDisable ()
		{
			PhotonClient.removeOpListener (OperationCode.LoginNew, loginCallback);
		}

		void Start ()
		{
            versionLabel.text = "V" + Game.versionCode;

			// Started in Start, not OnEnable, so the Photon update loop is registered once per
			// component rather than on every enable.
			GlobalManager.setInterval (PhotonClient.update, 100);


            ipInput.value = SaveManager.GetIP();

            ipInputAccountType.value = SaveManager.GetAccountHttp();

			getVersionInformation (Game.channelId, doVersion);
            waitPanel.SetActive(true);
            PhotonClient.filterForCache();
            PhotonClient.setFilterCode(null, EventCode.Join);

            // url, from the AccountHttp base, is set from the account-type input here and again
            // before each login call.
            url = ipInputAccountType.value;
 

           
        }

        public void loginaa()
        {
            userNameStr = ipInput2.value;
            passWordStr = ipInputpws.value;
            url = ipInputAccountType.value;
            // The IP and account URL are saved before the login attempt, so they persist even if
            // it fails.
            SaveManager.SaveIP(ipInput.value);
            SaveManager.SaveAccountHttp(url);
            loginSpring(userNameStr, passWordStr, doLogin, doError);
        }

        public void getServerlistBack(ArrayList alist)
        {
            // Only the first server is used, written as "ip:port". An empty list leaves the input
            // unchanged.
            int count = alist.Count;
            if (count > 0)
            {
                Hashtable serverData = (Hashtable)alist[0];

                string ip = (string)serverData["ip"];
                int port = Convert.ToInt32(serverData["port"]);

                ipInput.value = ip+":"+port;
            }
        }

		public void loginGuest ()
		{
			waitPanel.SetActive (true);

            // loginGuest starts the WeChat login, not a separate guest login.
            url = ipInputAccountType.value;
			WeiXingSDk.InitCallback().WxLogin(getTokenCallBack);
		}

        private void getTokenCallBack(int code, string openid)
        {
            // Code -1 hides the wait panel. Any other non-zero code leaves it showing.
            if (code == 0)
            {
                loginU8("34", openid, doLoginWx, null);
            }
            else if (code == -1)
            {
                waitPanel.SetActive(false);
            }
        }

        public void goCover()
        {
            // Hides every sibling, this panel included, then re-enables only this panel.
            for (int
                i = 0;i<transform.parent.childCount;i++)
            {
                Transform child = transform.parent.GetChild(i);
                child.gameObject.SetActive(false);
            }
            gameObject.SetActive(true);
            waitPanel.SetActive(false);
        }

        public void reConnect()
        {
            PhotonClient.reConnect();
            game.connectLoading(true);

        }

		private void doVersion (ArrayList arrayList)
		{
            
			if (arrayList != null) {
				
				waitPanel.SetActive (false);
	
				// Expected entries: [0] the server version, [1] the download URL, [2] the minimum
				// version. E.g. with local 1.2, server 1.3 and minimum 1.0 the update is optional;
				// with a minimum of 1.25 it is forced and cancelling calls exit.
				string appVersion = (string)arrayList [0];
				float serverVersion = float.Parse (appVersion);

                appUrl = (string)arrayList [1];

	
                string appVersionMin = (string)arrayList [2];
                float minVersion = float.Parse(appVersionMin);



                LogManager.debug("appUrl=" + appUrl);
                LogManager.debug("versionCode=" + appVersion);
				if (Game.versionCode < serverVersion) {
                    if (Game.versionCode >= minVersion)
                    {
                        game.choosePrompt("发现新版本请更新。", "downApp", string.Empty, this);
                    }
                    else {

                        game.choosePrompt("发现新版本，此次更新为强制更新。", "downApp", "exit", this);
                    }
					
				} else {

                    // An up-to-date client with existing WeChat authorization logs in without user
                    // input; a null list takes the same path.
                    if (WeiXingSDk.InitCallback().isOAuth())
                    {
                        loginGuest();
                    }

				}

			} else {
				waitPanel.SetActive (false);

                if (WeiXingSDk.InitCallback().isOAuth())
                {
                    loginGuest();
                }

			}

		}

        private void downApp()
        {
            Application.OpenURL(appUrl);

            exit();
        }

		private void doError (int code, JsonObject obj)
		{
			// A code of 0 is ignored. -100 shows the connection message, and other codes show the
			// ErrorCode description.
			if (code != 0) {

                waitPanel.SetActive (false);

                if (code == -100)
                {
                    game.commonPrompt("无法连接到服务器");
                }
                else
                {
                    game.commonPrompt(((ErrorCode)code).GetEnumDescription());
                }
			}
		}

        private void doLoginWx(Hashtable hashtable)
        {

            string token = hashtable["Id"].ToString();



            if (PhotonClient.isConnected)
            {
                UserClient.token = token;
                UserClient.login(token, 1);
            }
            else
            {
                // Uses the displayed label text of ipInput, while other code reads ipInput.value.
                // The token is stored before connecting.
                string ip = ipInput.label.text;
                UnityEngine.Debug.Log("ip=" + ip);
                UserClient.token = token;
                PhotonClient.connect(ip, "Lite");

            }
        }


        /// <summary>
        /// 登陆SPING_OK
        /// </summary>
        /// <param name="token"></param>
        private void doLogin(string token)
        {
            SaveManager.SaveUserName(userNameStr);

            SaveManager.SavePassWord(passWordStr);



            if (PhotonClient.isConnected)
            {
                UserClient.token = token;
                UserClient.login(token, 1);
            }
            else
            {
                string ip = ipInput.label.text;


                LogManager.debug("doLoginip=" + ip);
                UserClient.token = token;
                PhotonClient.connect(ip,"Lite");
                
            }
        }

        private void isCheckedPassWord()
        {
        }



		private void loginCallback (int code, PhotonData data)
		{
			if (code == (int)ErrorCode.Ok) {
				game.myPlayer.parse (data);
                // A non-empty RoomId means the player still belongs to a room, so isReconnect is
                // set and RoomPanel opens instead of the lobby.
                if (game.myPlayer.RoomId != null && game.myPlayer.RoomId.Length > 0)
                {

                    game.isReconnect = true;
                    
                    gameObject.SetActive(false);
                    waitPanel.SetActive(false);
                    RoomPanel.SetActive(true);
                }
                else
                {
                    gameObject.SetActive(false);
                    GameLobbyPanel.SetActive(true);
                    waitPanel.SetActive(false);
                }
			} else {              

                waitPanel.SetActive(false);

                // Only code 86 gets a prompt, a forced update; other failures just hide the wait
                // panel.
                if (code == 86)
                {
                    game.choosePrompt("发现新版本，此次更新为强制更新","downApp", "exit", this);
                }


			}
		}

        public void goExit()
        {
            game.choosePrompt("你确认要退出游戏？", "exit",string.Empty, this);
        }

        private void exit()
        {
            Application.Quit();
        }

        private void EventReconnect(PhotonData data)
        {
            gameObject.SetActive(false);
            waitPanel.SetActive(false);
            RoomPanel.SetActive(true);
        }

        private void goMzdGame()
        {
        }


        private void coming()
        {
        }
	}

}
