/*
 * Static request builders that turn client actions into PhotonClient.send calls, each passing an
 * operation code followed by alternating parameter codes and values. None of them reads a reply;
 * results come back through operation listeners registered elsewhere, such as those in Game for
 * the share-room operations. The only state is curSeqId, which GetShareLogDetail records before
 * sending.
 */
using com.spring.paohuzi.domain;
using ALMETRA;
using ALMETRA.Operations;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace com.spring.paohuzi.socket
{
    public class GameClient
    {
        /// <summary>
        /// Holds the last seqId passed to GetShareLogDetail. It starts at 0 and each call
        /// overwrites it.
        /// </summary>
        public static int curSeqId = 0;

        public static void JoinRoom()
        {
            PhotonClient.send(OperationCode.Join);
        }
        /// <summary>
        /// 请求大厅分享房
        /// </summary>
        public static void GetShareActorProperties()
        {
            PhotonClient.send(OperationCode.GetShareActorProperties);
        }

        public static void GetProperties()
        {
            PhotonClient.send(OperationCode.GetProperties);
        }

        public static void LeaveRoom()
        {
            PhotonClient.send(OperationCode.Leave);
        }

        /// <summary>
        /// 获取当前在线人数
        /// </summary>
        public static void GetOnlineCount()
        {
            PhotonClient.send(OperationCode.GetOnlineCount);
        }

        /// <summary>
        /// 重连
        /// </summary>
        public static void Reconnect()
        {
            // Sends the GetCards operation with no parameters.
            PhotonClient.send(OperationCode.GetCards);
        }

        /// <summary>
        /// 聊天文字
        /// </summary>
        /// <param name="text"></param>
        /// <param name="id"></param>
        public static void RaiseChatText(string text, string id)
        {
            // All chat raises send RaiseEvent with Code set to EventCode.Chat and the payload
            // under Data. The payload keys tell the kinds apart: Text and ItemId for text, Smile
            // for faces, and Type, ItemId and Time for speech.
            Dictionary<byte, object> customEventContent = new Dictionary<byte, object>();
            customEventContent.Add((byte)ParameterCode.Text, text);
            customEventContent.Add((byte)ParameterCode.ItemId, id);
            PhotonClient.send(OperationCode.RaiseEvent, ParameterCode.Code, (byte)EventCode.Chat, ParameterCode.Data, customEventContent);
        }

        /// <summary>
        /// 聊天表情
        /// </summary>
        public static void RaiseChatFace(int id)
        {
            // The face payload is a Hashtable rather than a Dictionary<byte, object>, and it holds
            // only the Smile id.
            Hashtable customEventContent = new Hashtable();
            customEventContent.Add((byte)ParameterCode.Smile, id);
            PhotonClient.send(OperationCode.RaiseEvent, ParameterCode.Code, (byte)EventCode.Chat, ParameterCode.Data, customEventContent);
        }

        /// <summary>
        /// 聊天录音
        /// </summary>
        public static void RaiseChatSpeech(string path, int second, int id)
        {
            Dictionary<byte, object> customEventContent = new Dictionary<byte, object>();
            // The recording path goes under the Type key and its length in seconds under Time.
            customEventContent.Add((byte)ParameterCode.Type, path);
            customEventContent.Add((byte)ParameterCode.ItemId, id);
            customEventContent.Add((byte)ParameterCode.Time, second);
            PhotonClient.send(OperationCode.RaiseEvent, ParameterCode.Code, (byte)EventCode.Chat, ParameterCode.Data, customEventContent);
        }

        /// <summary>
        /// 离开 取消离开 等待
        /// </summary>
        /// <param name="type"></param>
        public static void CustomStatus(byte type)
        {
            Dictionary<byte, object> customEventContent = new Dictionary<byte, object>();
            // The status byte goes under key 0 of a CustomStatus event.
            customEventContent.Add((byte)0, type);
            PhotonClient.send(OperationCode.RaiseEvent, ParameterCode.Code, (byte)EventCode.CustomStatus, ParameterCode.Data, customEventContent);
        }

        /// <summary>
        /// 领取奖励
        /// </summary>
        public static void FindReward()
        {
            PhotonClient.send(OperationCode.FindReward);
        }

        public static void GetReward(byte type)
        {
            PhotonClient.send(OperationCode.GetReward, ParameterCode.Type, type);
        }

        public static void GetQuest()
        {
            PhotonClient.send(OperationCode.GetQuest);
        }

        /// <summary>
        /// This overload adds QuestId; the parameterless form sends GetQuest alone.
        /// </summary>
        public static void GetQuest(int questId)
        {
            PhotonClient.send(OperationCode.GetQuest, ParameterCode.QuestId, questId);
        }

        public static void GetProduct()
        {
            PhotonClient.send(OperationCode.GetProduct);
        }

        public static void CreateOrder(int payId, int fee = 1)
        {
            // fee defaults to 1 and is sent as Amount.
            PhotonClient.send(OperationCode.CreateOrder, ParameterCode.PayId, payId, ParameterCode.Amount, fee);
        }

        public static void NotifyOrder(string orderId)
        {
            PhotonClient.send(OperationCode.NotifyOrder, ParameterCode.OrderId, orderId);
        }

        /// <summary>
        /// ios内付苹果官方返回数据验证
        /// </summary>
        public static void VerifyReceipt(string ProductIdId, byte[] ReceiptData)
        {
            // Type is sent as true, with the product id under ItemId and the raw receipt bytes
            // under Data.
            PhotonClient.send(OperationCode.VerifyReceipt, ParameterCode.Type, true, ParameterCode.ItemId, ProductIdId, ParameterCode.Data, ReceiptData);
        }

        /// <summary>
        /// 分享房相关
        /// </summary>
        public static void GetShareRoom()
        {
            PhotonClient.send(OperationCode.GetShareRoom);
        }

        public static void CreateShareRoom(int count, Hashtable ht)
        {
            // The settings table is sent as a JSON string built by MiniJSON. When ht is null, only
            // the count is sent and no GameProperties parameter is included.
            if (ht != null)
            {
                string json = MiniJSON.jsonEncode(ht);
                PhotonClient.send(OperationCode.CreateShareRoom, ParameterCode.Count, count, ParameterCode.GameProperties, json);
            }
            else
            {
                PhotonClient.send(OperationCode.CreateShareRoom, ParameterCode.Count, count);
            }
        }

        public static void JoinShareRoom(int roomId)
        {
            PhotonClient.send(OperationCode.JoinShareRoom, ParameterCode.ItemId, roomId);
        }

        public static void CloseShareRoom(int code)
        {
            // code is cast to byte before sending, so only values from 0 to 255 arrive unchanged.
            PhotonClient.send(OperationCode.CloseShareRoom, ParameterCode.Code, (byte)code);
        }

        public static void Kickedout(int actorNr)
        {
            PhotonClient.send(OperationCode.Kickedout, ParameterCode.ActorNr, actorNr);
        }

        public static void ReadyShareRoom()
        {
            PhotonClient.send(OperationCode.ReadyShareRoom);
        }

        public static void GetShareLogDetail(int seqId)
        {
            // Stored before sending, so curSeqId already names the request before any reply
            // arrives.
            curSeqId = seqId;
            PhotonClient.send(OperationCode.GetShareLogDetail, ParameterCode.ItemId, seqId);
        }

        public static void GetShareLog(int count, int day = 0)
        {
            // Start is always 0. day goes under Count2 and defaults to 0.
            PhotonClient.send(OperationCode.GetShareLog, ParameterCode.Start, 0, ParameterCode.Count, count, ParameterCode.Count2, day);
        }

        public static void GetShareLog2(int count, int roomdId)
        {
            // Same operation as GetShareLog, with Count2 fixed at 0 and the room id added under
            // ItemId.
            PhotonClient.send(OperationCode.GetShareLog, ParameterCode.Start, 0, ParameterCode.Count, count, ParameterCode.Count2, 0, ParameterCode.ItemId, roomdId);
        }


        public static void SetAgentCode(string code)
        {
            PhotonClient.send(OperationCode.SetAgentCode, ParameterCode.Code, code);
        }

        public static void Play(byte model, byte modelCount, byte faceSize, byte[] cardList, bool isPlay)
        {
            // isPlay chooses the operation: Play when true, Contact when false. The parameters are
            // identical in both cases.
            if (isPlay)
            {
             PhotonClient.send(OperationCode.Play, ParameterCode.Model, model, ParameterCode.ModelCount, modelCount, ParameterCode.FaceSize, faceSize, ParameterCode.CardCodes, cardList);
            }
            else
            {
                PhotonClient.send(OperationCode.Contact, ParameterCode.Model, model, ParameterCode.ModelCount, modelCount, ParameterCode.FaceSize, faceSize, ParameterCode.CardCodes, cardList);
            }
        }
    }
}
