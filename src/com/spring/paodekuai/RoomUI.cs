/*
 * Maps player keys to three fixed seats (own, down and up) and drives each seat's frame, play area
 * and balance row, along with the hand cards and a clock label. addMyframe, addDownFrame and
 * addUpFrame register a key in all three dictionaries together. The per-player methods look the
 * key up and do nothing for an unregistered key, except reMovePlayCard. clearAg resets the table
 * for another round but keeps the registrations, while clearExit also clears every frame, empties
 * all three dictionaries and destroys the effects.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using com.spring.paohuzi.prefab;
using com.spring.paohuzi.effect;
using com.spring.paodekuai.card;
using com.spring.paohuzi.domain;
using com.spring.paohuzi.socket;
using ALMETRA.Operations;
using com.spring.paodekuai.prefab;
using garnotix.units;
namespace com.spring.paodekuai
{
    public class RoomUI : MonoBehaviour
    {

        /// <summary>
        /// 玩家头像
        /// </summary>
        public PlayerFrame myFrame, downFrame, upFrame;
        /// <summary>
        /// playCardTransforms and balanceFrameList are read at indexes 0, 1 and 2 for the own, down
        /// and up seats, so each needs at least three entries before the add methods run.
        /// </summary>
        public List<Transform> playCardTransforms;
        public List<BalanceFrame> balanceFrameList, recordFrameList;
        public List<GameObject> balanceTile;
        /// <summary>
        /// 自己的手牌
        /// </summary>
        public Transform cardGrid;
        /// <summary>
        /// 动画效果
        /// </summary>
        public Transform effectPanel;
        public UILabel labelTime, roomdIdLabel, roomdCountLabel, promptLabel ,helpLabel;
        /// <summary>
        /// 出牌按钮组
        /// </summary>
        public GameObject buttonGridPlay, promptButtonGay, readyButton, invitationButton, leaveButton, dissolutionButton, leaveButton2, dissolutionButton2,
        balanceFrameOb, loadingOb, recordOb, GameLobbyPanel;

        public UITexture backGround0, backGround1;

        public UITexture IPFrameHead;
        public UILabel IPLabel;
        public QLabelEffect IPLabelName;
        public UISprite recordAudioSprite;

        /// <summary>
        /// Countdown for timerString. It starts at 0, so the first call writes the time at once.
        /// </summary>
        int mTimer;

        public DissolutionFrame dissolutionFrame;
   
        /// <summary>
        /// The three dictionaries share one key set. Keys are added together by the add methods and
        /// removed together by playerFrameClaer, playerFrameClaerAll and clearExit.
        /// </summary>
        Dictionary<int, PlayerFrame> playerFrameDict = new Dictionary<int, PlayerFrame>();
        Dictionary<int, Transform> playCardDict = new Dictionary<int, Transform>();
        Dictionary<int, BalanceFrame> balanceFrameDict = new Dictionary<int, BalanceFrame>();

        public void clearExit()
        {
            promptLabel.gameObject.SetActive(false);
            showButtonGird(false, false);
            balanceFrameOb.SetActive(false);
            dissolutionFrame.gameObject.SetActive(false);

            // Must run before playerFrameClaerAll, which takes the seats out of playCardDict, since
            // it only reaches the play areas still registered there.
            reMovePlayCardAll();
            playerFrameClaerAll();

            reMoveHandCard();
            playerFrameDict.Clear();
            playCardDict.Clear();
            balanceFrameDict.Clear();
            IPLabel.transform.parent.gameObject.SetActive(false);

            // Destroys every child of effectPanel, so no effect from the left room stays on
            // screen.
            for (int i = effectPanel.childCount - 1; i >= 0; i--)
            {
                Transform tran = effectPanel.GetChild(i);
                Destroy(tran.gameObject);
            }
        }

        /// <summary>
        /// Unlike clearExit, this keeps the seat registrations and the dissolution frame; each
        /// registered frame only gets its own clearAg reset.
        /// </summary>
        public void clearAg()
        {
            promptLabel.gameObject.SetActive(false);
            IPLabel.transform.parent.gameObject.SetActive(false);
            showButtonGird(false, false);
            balanceFrameOb.SetActive(false);

            reMovePlayCardAll();
            reMoveHandCard();
            foreach (PlayerFrame pf in playerFrameDict.Values)
            {
                pf.clearAg();
            }
        }

        /// <summary>
        /// An already registered key is ignored, so repeated calls for one user neither throw nor
        /// move the user to another seat. Because the dictionaries change together, the check on
        /// playerFrameDict also protects the other two Add calls.
        /// </summary>
        public void addMyframe(int key)
        {
            if (playerFrameDict.ContainsKey(key) == false)
            {
                playerFrameDict.Add(key, myFrame);
                playCardDict.Add(key, playCardTransforms[0]);
                balanceFrameDict.Add(key, balanceFrameList[0]);
            }
        }
        public void addDownFrame(int key)
        {
            if (playerFrameDict.ContainsKey(key) == false)
            {
                playerFrameDict.Add(key, downFrame);
                playCardDict.Add(key, playCardTransforms[1]);
                balanceFrameDict.Add(key, balanceFrameList[1]);
            }
        }
        public void addUpFrame(int key)
        {
            if (playerFrameDict.ContainsKey(key) == false)
            {
                playerFrameDict.Add(key, upFrame);
                playCardDict.Add(key, playCardTransforms[2]);
                balanceFrameDict.Add(key, balanceFrameList[2]);
            }
        }

        /// <summary>
        /// Fills one result row for a registered key; unknown keys are skipped.
        /// </summary>
        public void balanceFrame(int key, string name, string cardNumber, int score, Texture texture, bool isOff)
        {
            if (balanceFrameDict.ContainsKey(key))
            {
                BalanceFrame pf = balanceFrameDict[key];
                pf.setInit(name, cardNumber, score, texture, isOff);
            }
        }

        /**
         * 系统清除用户 
         * */
        public void playerFrameClaer(int key)
        {
            if (playerFrameDict.ContainsKey(key))
            {
                PlayerFrame pf = playerFrameDict[key];
                pf.clear();
                playerFrameDict.Remove(key);
                playCardDict.Remove(key);
                balanceFrameDict.Remove(key);
            }
        }
        /**
         * 系统清除所有用户
         * */
        public void playerFrameClaerAll()
        {
            // The keys are copied to an array first, because removing entries from a Dictionary
            // while enumerating its Keys throws InvalidOperationException.
            int[] keys = new int[playerFrameDict.Count];
            playerFrameDict.Keys.CopyTo(keys, 0);
            for (int i = 0; i < keys.Length; i++)
            {
                int key = keys[i];
                PlayerFrame pf = playerFrameDict[key];
                pf.clear();

                playerFrameDict.Remove(key);
                playCardDict.Remove(key);
                balanceFrameDict.Remove(key);
            }
        }
        public void setInitPlayerFrame(PlayerData player)
        {
            if (playerFrameDict.ContainsKey(player.UserId))
            {
                PlayerFrame pf = playerFrameDict[player.UserId];
                pf.Init(player);
            }
        }
        public void setScore(int key, bool isShow, int score)
        {
            if (playerFrameDict.ContainsKey(key))
            {
                PlayerFrame pf = playerFrameDict[key];
                pf.setScore(isShow, score);
            }
        }
        public void showReady(int key, bool isShow)
        {
            if (playerFrameDict.ContainsKey(key))
            {
                PlayerFrame pf = playerFrameDict[key];
                pf.setReady(isShow);
            }
        }

        public void bombScoreEffect(int key, int score)
        {
            if (playerFrameDict.ContainsKey(key))
            {
                PlayerFrame pf = playerFrameDict[key];
                pf.bombScoreEffect(score);
            }
        }
        public void addScoreEffect(int key, bool isShow)
        {
            if (playerFrameDict.ContainsKey(key))
            {
                PlayerFrame pf = playerFrameDict[key];
                pf.addScoreEffect(isShow);
            }
        }

        /// <summary>
        /// The prompt button is toggled separately from the play buttons; clearExit and clearAg
        /// hide both.
        /// </summary>
        public void showButtonGird(bool show, bool isPromptGay)
        {
            buttonGridPlay.SetActive(show);
            promptButtonGay.SetActive(isPromptGay);
        }

        /// <summary>
        /// When isShow is true, the clock starts with time; when false, the clock is hidden and
        /// time is ignored.
        /// </summary>
        public void showClocksFrame(int key, int time, bool isShow)
        {
            if (playerFrameDict.ContainsKey(key))
            {
                PlayerFrame pf = playerFrameDict[key];
                if (isShow)
                {
                    pf.setShowClock(time);
                }
                else
                {
                    pf.unShowClock();
                }
            }
        }

        public void closeClocksFrameAll()
        {
            foreach (PlayerFrame pf in playerFrameDict.Values)
            {
                pf.unShowClock();
            }
        }
        public void closePassFrameeAll()
        {
            foreach (PlayerFrame pf in playerFrameDict.Values)
            {
                pf.showPass(false, 0);
            }
        }

        public void userPassFrame(int key, bool isShow, int id)
        {
            if (playerFrameDict.ContainsKey(key))
            {
                PlayerFrame pf = playerFrameDict[key];
                pf.showPass(isShow, id);
            }
        }

        public void userOneFrame(int key, bool isShow)
        {
            if (playerFrameDict.ContainsKey(key))
            {
                PlayerFrame pf = playerFrameDict[key];
                pf.showOne(isShow);
            }
        }

        /// <summary>
        /// Returns 0 for an unregistered key, which callers cannot tell apart from a seat whose
        /// seatType is 0.
        /// </summary>
        public int getUserSeatType(int key)
        {
            if (playerFrameDict.ContainsKey(key))
            {
                PlayerFrame pf = playerFrameDict[key];
                return pf.seatType;
            }
            return 0;
        }

        #region 出牌区域操作
        /// <summary>
        /// Adds one mini card per entry under the player's play area and then enables its UIGrid.
        /// An unregistered key or an area without a UIGrid adds nothing.
        /// </summary>
        public void addPlayCard(int key, List<Card> cards, bool isDownPlayer)
        {
            if (playCardDict.ContainsKey(key))
            {
                Transform tran = playCardDict[key];
                UIGrid grid = (UIGrid)tran.GetComponent(typeof(UIGrid));
                if (grid == null)
                {
                    return;
                }
                int count = tran.childCount + 1;
                for (int i = 0; i < cards.Count; i++)
                {
                    Card card = cards[i];
                    GameObject all = (GameObject)Instantiate(Resources.Load("Prefabs/Sprite (card)Mini"));
                    all.transform.parent = tran;
                    com.spring.paodekuai.prefab.CardSprite cardSprite = all.GetComponent<com.spring.paodekuai.prefab.CardSprite>();
                    int layer = i;
                    // For the down player the layers run backward, and cards after the first line
                    // get 16 more. With grid.maxPerLine at 10, i=0 gets 16, i=9 gets 7, and i=10
                    // gets 6+16=22.
                    if (isDownPlayer)
                    {
                        layer = 16 - i;
                        if (i >= grid.maxPerLine)
                        {
                            layer += 16;
                        }

                    }
                    cardSprite.InitCard(card, layer, true);
                    all.transform.localScale = new Vector3(1, 1, 1);
                    // Each card starts at y=-600 inside the area; enabling the grid below is what
                    // lays the cards out.
                    all.transform.localPosition = new Vector3(0, -600, 0);
                    all.name = "item" + i;
                }
                grid.enabled = true;
            }
        }

        /**
         * 清除手牌
         * */
        public void reMoveHandCard()
        {
            for (int i = cardGrid.childCount - 1; i >= 0; i--)
            {
                Transform tran = cardGrid.GetChild(i);
                Destroy(tran.gameObject);
            }
        }
        /**
         * 清除某个玩家的出牌
         * */
        public void reMovePlayCard(int key)
        {
            // The key must be registered, because the indexer throws KeyNotFoundException
            // otherwise, unlike the guarded per-key methods.
            Transform tran = playCardDict[key];
            for (int i = tran.childCount - 1; i >= 0; i--)
            {
                Transform child = tran.GetChild(i);
                Destroy(child.gameObject);
            }
        }
        /**
         * 清除玩家出牌区
         * */
        public void reMovePlayCardAll()
        {
            foreach(Transform tranSform in playCardDict.Values){
                for (int i = tranSform.childCount - 1; i >= 0; i--)
                {
                    Transform child = tranSform.GetChild(i);
                    Destroy(child.gameObject);
                }
            }

        }

        /// <summary>
        /// Every hand card must carry CardChecked. Checked cards are restored and unchecked ones
        /// are left alone.
        /// </summary>
        public void restoreHandCard()
        {
            for (int i = 0; i < cardGrid.transform.childCount; i++)
            {
                Transform cardTran = cardGrid.transform.GetChild(i);

                CardChecked check = (CardChecked)cardTran.GetComponent(typeof(CardChecked));
                if (check.getIsChecked)
                {
                    check.restore();
                }
            }
        }

        /// <summary>
        /// For each entry, the search takes the first hand card with the same type and number that
        /// is not checked, stores it and breaks. Each entry therefore touches at most one hand
        /// card, and an entry with no such card is skipped.
        /// </summary>
        public void storeHandCard(List<Card> storeCardList)
        {
            for (int i = 0; i < storeCardList.Count; i++)
            {
                Card curStoreCard = storeCardList[i];
                for (int j = 0; j < cardGrid.transform.childCount; j++)
                {
                    Transform cardTran = cardGrid.transform.GetChild(j);

                    CardChecked check = (CardChecked)cardTran.GetComponent(typeof(CardChecked));
                    if (curStoreCard.type == check.cardSprite.card.type && curStoreCard.number == check.cardSprite.card.number && check.getIsChecked == false)
                    {
                        check.store();
                        break;
                    }
                }
            }
        }

        #endregion
        public void showTalkFrame(int key, string str)
        {
            if (playerFrameDict.ContainsKey(key))
            {
                PlayerFrame pf = playerFrameDict[key];
                pf.showTalk(str);
            }
        }

        public void playerFrameSetSound(int key, bool isShow, int seconds)
        {
            if (playerFrameDict.ContainsKey(key))
            {
                PlayerFrame pf = playerFrameDict[key];
                pf.setSound(isShow, seconds);
            }
        }
        /// <summary>
        /// Returns the head's texture, or null for an unregistered key.
        /// </summary>
        public Texture playerFrameHead(int key)
        {
            if (playerFrameDict.ContainsKey(key))
            {
                PlayerFrame pf = playerFrameDict[key];
                return pf.head.mainTexture;
            }
            return null;
        }

        public void timerString()
        {
            // Counts calls down and rebuilds the label only when mTimer reaches 0, then resets it
            // to 300, so the label changes once every 300 calls.
            if (--mTimer <= 0)
            {
                mTimer = 300;
                int hour = DateTime.Now.Hour;
                int minute = DateTime.Now.Minute;
                string hours = hour + string.Empty;
                string minutes = minute + string.Empty;
                // Pads each part to two digits: 9:05 becomes "09:05", while 14:30 stays "14:30".
                if (hour < 10)
                    hours = "0" + hour;
                if (minute < 10)
                    minutes = "0" + minute;
                labelTime.text = hours + ":" + minutes;
            }
        }
    }
}
