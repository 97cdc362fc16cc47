/*
 * Runs the recharge panel. The player picks or types an amount, the label shows ten times that
 * amount, and the panel asks the server for an order on the Alipay or Wechat channel and hands the
 * reply to the matching payment SDK. Start registers the CreateOrder and VerifyReceipt listeners,
 * and OnEnable routes SplPlugins.mPayBack to eventPay. payType, set when an order is requested,
 * decides which SDK responseCreateOrder calls. waitShop shows while an order is pending and is
 * hidden on each reply or pay result.
 */
using UnityEngine;
using com.spring.paohuzi.socket;
using com.spring.paohuzi.domain;
using ALMETRA;
using System.Collections.Generic;
using ALMETRA.Operations;

namespace com.spring.paohuzi
{
    public class ShopPanel : MonoBehaviour
    {
        public List<UIToggle> toggleList;
        public GameObject waitShop;                        // 等待下单的转圈菊花
        public GoodsData curBuyGoods;

        public Game game;

        public UILabel mangoLabel;
        public UIInput codeInput;

        /// <summary>
        /// Maps the preset amounts "6", "10", "20", "50" and "100" to toggleList entries 0 to 4, so
        /// toggleList needs at least five items.
        /// </summary>
        Dictionary<string, UIToggle> roodsDict = new Dictionary<string, UIToggle>();

        bool isIOSPay;

        int payType;
        void Start()
        {
            roodsDict.Add("6", toggleList[0]);
            roodsDict.Add("10", toggleList[1]);
            roodsDict.Add("20", toggleList[2]);
            roodsDict.Add("50", toggleList[3]);
            roodsDict.Add("100", toggleList[4]);
          
            PhotonClient.addOpListener(OperationCode.CreateOrder, responseCreateOrder);
            PhotonClient.addOpListener(OperationCode.VerifyReceipt, responseVerifyReceipt);
            // codeInput.value must already parse as an int at Start, or int.Parse throws. A value
            // of "6" shows 60.
            int buyDmd = int.Parse(codeInput.value)*10;
            string buyDmds = buyDmd + string.Empty;
            mangoLabel.text = buyDmds; 
            
        }
        void OnEnable()
        {
            int ste = 0;
            game = Game.game;
            waitShop.SetActive(false);
            // Assigning a new value replaces any earlier pay callback, so pay results reach the
            // panel enabled last.
            SplPlugins.mPayBack = eventPay;
        }

        /// <summary>
        /// Orders the typed amount on the Alipay channel. payType 0 later makes responseCreateOrder
        /// pass the reply to SplPlugins.zhifubaoPay.
        /// </summary>
        public void PayZhifubao()
        {
            int index = int.Parse(codeInput.value);
            GameClient.CreateOrder((int)PayChannel.Alipay, index);
            waitShop.SetActive(true);
            payType = 0;

        }
     
        /// <summary>
        /// Orders on the Wechat channel. payType 1 later routes the reply to WeiXingSDk's WxPay.
        /// </summary>
        public void PayWeiXing()
        {
            int index = int.Parse(codeInput.value);
            GameClient.CreateOrder((int)PayChannel.Wechat, index);
            waitShop.SetActive(true);
            payType = 1;
        }

        public void chooseMoney(string numberStr)
        {
            codeInput.value = numberStr;
            int buyDmd = int.Parse(numberStr) * 10;
            string buyDmds = buyDmd + string.Empty;
            mangoLabel.text = buyDmds; 
        }
        /// <summary>
        /// Caps the amount at 1000 and selects the matching preset toggle, or the last toggle for
        /// any other amount. For example, "50" selects toggleList[3]; "2000" becomes "1000", shows
        /// 10000 and selects the last toggle.
        /// </summary>
        public void submitCode()
        {
            int money = int.Parse(codeInput.value);
            if (money > 1000)
            {
                codeInput.value = "1000";
            }
            int buyDmd = int.Parse(codeInput.value) * 10;
            string buyDmds = buyDmd + string.Empty;
            mangoLabel.text = buyDmds; 
            if (roodsDict.ContainsKey(codeInput.value))
            {
                UIToggle tg = roodsDict[codeInput.value];
                tg.value = true;
            }
            else
            {
                UIToggle tg = toggleList[toggleList.Count - 1];
                tg.value = true;
            }
        }

        /// <summary>
        /// 进行交易
        /// </summary>
        /// <param name="cgoods"></param>
        public void setBuyGoods(GoodsData cgoods)
        {
            curBuyGoods = cgoods;
            // Orders by curBuyGoods.id on the Alipay channel but leaves payType as it is, so the
            // reply goes to whichever SDK the last PayZhifubao or PayWeiXing chose, or to Alipay
            // if neither ran.
            GameClient.CreateOrder((int)PayChannel.Alipay, curBuyGoods.id);
            waitShop.SetActive(true);
        }

        /// <summary>
        /// 苹果支付的响应
        /// </summary>
        /// <param name="code"></param>
        /// <param name="data"></param>
        void responseVerifyReceipt(int code, PhotonData data)
        {
            waitShop.SetActive(false);
            if (code == 0)
            {

                string acText = game.messageDict[(int)GameMessage.IOS_PAY_SUCCESS]; ;
                acText = acText.Insert(4, curBuyGoods.functionText);
            }
            else
            {
                // The error prompt appears only while isIOSPay is set, and the flag is cleared
                // after every reply.
                if (isIOSPay)
                {
                    game.commonPrompt(game.messageDict[(int)GameMessage.IOS_PAY_ERROR], string.Empty, null);
                }
            }
            isIOSPay = false;
        }

        /// <summary>
        /// 下单
        /// </summary>
        void responseCreateOrder(int code, PhotonData data)
        {
            // On code 0, the server's Data2 string is passed to the SDK that payType selects.
            if (code == 0)
            {
                string orderId = data.getString(ParameterCode.Data);
                string product_id = data.getString(ParameterCode.Data2);

                if (payType == 0)
                {
                    SplPlugins.zhifubaoPay(product_id);
                }
                else if (payType == 1)
                {
                    WeiXingSDk.InitCallback().WxPay(product_id);
                }
                waitShop.SetActive(false);
            }
            else
            {

                waitShop.SetActive(false);
            }
        }
        /// <summary>
        /// 系统反馈
        /// </summary>
        /// <param name="data"></param>
        public void eventResponse(PhotonData data)
        {
        }


        /**
         * 充值
         * 
         * 0 表示充值完成,
         * -1 表示用户取消了支付,
         * 1 表示支付失败,
         * 2 表示支付的金额以及购买的DMD和服务器的不一样。
         * **/
        void eventPay(int code)
        {
            // Case 0 hides the spinner without a prompt. Codes outside the listed ones get the
            // same "cancelled" prompt as -1.
            switch (code)
            {
                case 0:
                    waitShop.SetActive(false);
                    break;
                case -1:
                    NGUITools.SetActive(waitShop, false);
                    game.commonPrompt("充值取消", string.Empty, null);
                    break;
                case 1:
                    NGUITools.SetActive(waitShop, false);
                    game.commonPrompt("充值失败", string.Empty, null);
                    break;
                case 2:
                    NGUITools.SetActive(waitShop, false);
                    game.commonPrompt("您的订单信息已被非法篡改。", string.Empty, null);
                    break;
                default:
                    NGUITools.SetActive(waitShop, false);
                    game.commonPrompt("充值取消", string.Empty, null);
                    break;
            }
        }

        void photonConnect()
        {
            NGUITools.SetActive(waitShop, false);
        }

        void goLobby()
        {
            NGUITools.SetActive(gameObject, false);
        }
    }
}
