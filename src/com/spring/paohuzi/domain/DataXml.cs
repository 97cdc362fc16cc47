/*
 * Reads sections of the XML text resource "Data" into lists, arrays and dictionaries. Each method
 * reloads and reparses the whole resource, selects one child of GameData by path, and reads
 * attributes from that section's child elements. Exceptions are caught and dropped. Language and
 * the dictionary methods return whatever was collected before the failure, while Nickname, tips
 * and gameTips return null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Xml;

/// <summary>
/// xml数据解析
/// </summary>
namespace com.spring.paohuzi.domain
{
    public class DataXml
    {
        public DataXml()
        {

        }

        /// <summary>
        /// 语言数据
        /// </summary>
        /// <returns></returns>
        public static List<string> Language()
        {
            List<string> a = new List<string>();
            try
            {
                // Split('.')[0] keeps the text before the first dot, so "Data" passes through
                // unchanged as an extensionless resource name.
                string arr = "Data";
                // If the resource is missing, Resources.Load gives null and ToString throws. The
                // catch below then returns the empty list.
                string dataText = Resources.Load(arr.Split('.')[0]).ToString();
                string nodeStr = "GameData/TalkContent";
                XmlDocument doc = new XmlDocument();
                // With no resolver, external DTDs and entities are not fetched while parsing.
                doc.XmlResolver = null;
                doc.LoadXml(dataText);
                // A missing section makes SelectSingleNode return null, and the exception ends up
                // in the catch.
                XmlNodeList list = doc.SelectSingleNode(nodeStr).SelectNodes("*");
                // Only the section's elements are listed, so comments and text under it are skipped.
                foreach (XmlElement item in list)
                {
                    // GetAttribute returns an empty string when the attribute is absent, so such
                    // elements still add an entry.
                    string content = item.GetAttribute("content");
                    a.Add(content);
                }
            }
            catch (Exception ex)
            {
                //通常是xml文件中有特殊字符出现
                ex.GetBaseException();
            }

            return a;
        }

        public static Dictionary<int, string> LoginTypeDict()
        {
            // The id attribute must parse as an int. A missing or non-numeric id throws
            // FormatException, and a repeated id makes Add throw. Either way the loop stops and
            // the dictionary holds only the entries read before it.
            Dictionary<int, string> dict = new Dictionary<int, string>();
            try
            {
                string arr = "Data";
                string dataText = Resources.Load(arr.Split('.')[0]).ToString();
                string nodeStr = "GameData/LoginType";
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(dataText);
                XmlNodeList list = doc.SelectSingleNode(nodeStr).SelectNodes("*");
                foreach (XmlElement item in list)
                {
                    string content = item.GetAttribute("content");
                    int id = int.Parse(item.GetAttribute("id"));
                    dict.Add(id, content);
                }
            }
            catch (Exception ex)
            {
                //通常是xml文件中有特殊字符出现
                ex.GetBaseException();
            }

            return dict;
        }

        /// <summary>
        /// 错误信息表
        /// </summary>
        /// <returns></returns>
        public static Dictionary<int, string> ErrorMessageDict()
        {
            // Same pattern as LoginTypeDict, reading the ErrorMessage section.
            Dictionary<int, string> dict = new Dictionary<int, string>();
            try
            {
                string arr = "Data";
                string dataText = Resources.Load(arr.Split('.')[0]).ToString();
                string nodeStr = "GameData/ErrorMessage";
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(dataText);
                XmlNodeList list = doc.SelectSingleNode(nodeStr).SelectNodes("*");
                foreach (XmlElement item in list)
                {
                    string content = item.GetAttribute("content");
                    int id = int.Parse(item.GetAttribute("id"));
                    dict.Add(id, content);
                }
            }
            catch (Exception ex)
            {
                //通常是xml文件中有特殊字符出现
                ex.GetBaseException();
            }

            return dict;
        }

        /// <summary>
        /// 请求返回消息表
        /// </summary>
        /// <returns></returns>
        public static Dictionary<int, string> MessageDict()
        {
            // Same pattern as LoginTypeDict, reading the Message section.
            Dictionary<int, string> dict = new Dictionary<int, string>();
            try
            {
                string arr = "Data";
                string dataText = Resources.Load(arr.Split('.')[0]).ToString();
                string nodeStr = "GameData/Message";
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(dataText);
                XmlNodeList list = doc.SelectSingleNode(nodeStr).SelectNodes("*");
                foreach (XmlElement item in list)
                {
                    string content = item.GetAttribute("content");
                    int id = int.Parse(item.GetAttribute("id"));
                    dict.Add(id, content);
                }
            }
            catch (Exception ex)
            {
                //通常是xml文件中有特殊字符出现
                ex.GetBaseException();
            }

            return dict;
        }

        public static string[] Nickname()
        {
            try
            {
                string arr = "Data";
                string dataText = Resources.Load(arr.Split('.')[0]).ToString();
                string nodeStr = "GameData/Nickname";
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(dataText);
                XmlNodeList list = doc.SelectSingleNode(nodeStr).SelectNodes("*");
                // The array is sized by element count and filled by id, so ids must run from 0 to
                // count-1. Ids 0, 1, 3 put index 3 out of range, and the method returns null. Ids
                // 0, 0, 1 let the second entry overwrite the first and leave index 2 null.
                string[] lab = new string[list.Count];
                foreach (XmlElement item in list)
                {
                    string content = item.GetAttribute("content");
                    int id = int.Parse(item.GetAttribute("id"));
                    lab[id] = content;
                }

                return lab;
            }
            catch (Exception ex)
            {
                //通常是xml文件中有特殊字符出现
                ex.GetBaseException();
            }

            // Reached only after an exception, so callers must handle null.
            return null;
        }

        /// <summary>
        /// 商品表
        /// </summary>
        /// <returns></returns>
        public static Dictionary<int, GoodsData> GoodsDict()
        {
            Dictionary<int, GoodsData> dict = new Dictionary<int, GoodsData>();
            try
            {
                string arr = "Data";
                string dataText = Resources.Load(arr.Split('.')[0]).ToString();
                string nodeStr = "GameData/Recharge";
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(dataText);
                XmlNodeList list = doc.SelectSingleNode(nodeStr).SelectNodes("*");
                foreach (XmlElement item in list)
                {

                    // Each Recharge child becomes one GoodsData keyed by its id. A missing or
                    // malformed price, gold or id stops the loop.
                    GoodsData node = new GoodsData();
                    node.id = int.Parse(item.GetAttribute("id"));
                    node.price = float.Parse(item.GetAttribute("price"));
                    node.iconId = item.GetAttribute("iconId");
                    node.functionText = item.GetAttribute("functionText");
                    node.priceText = item.GetAttribute("priceText");
                    node.commodityID = item.GetAttribute("commodityID");
                    node.gold = long.Parse(item.GetAttribute("gold"));
                    dict.Add(node.id, node);
                }
            }
            catch (Exception ex)
            {
                //通常是xml文件中有特殊字符出现
                ex.GetBaseException();
            }

            return dict;
        }

        /// <summary>
        /// 加载提示
        /// </summary>
        /// <returns></returns>
        public static string[] tips()
        {
            try
            {
                string arr = "Data";
                string dataText = Resources.Load(arr.Split('.')[0]).ToString();
                string nodeStr = "GameData/Tips";
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(dataText);
                XmlNodeList list = doc.SelectSingleNode(nodeStr).SelectNodes("*");
                // Filled by id in the same way as Nickname, with the same 0 to count-1 rule.
                string[] lab = new string[list.Count];
                foreach (XmlElement item in list)
                {
                    string content = item.GetAttribute("content");
                    int id = int.Parse(item.GetAttribute("id"));
                    lab[id] = content;
                }

                return lab;
            }
            catch (Exception ex)
            {
                //通常是xml文件中有特殊字符出现
                ex.GetBaseException();
            }

            return null;
        }

        /// <summary>
        /// 游戏提示
        /// </summary>
        /// <returns></returns>
        public static ArrayList gameTips()
        {
            try
            {
                string arr = "Data";
                string dataText = Resources.Load(arr.Split('.')[0]).ToString();
                string nodeStr = "GameData/GameTips";
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(dataText);
                XmlNodeList list = doc.SelectSingleNode(nodeStr).SelectNodes("*");
                // Tips are kept in document order. Unlike Language, a failure here returns null
                // rather than an empty list.
                ArrayList tipArray = new ArrayList();
                foreach (XmlElement item in list)
                {
                    string content = item.GetAttribute("content");
                    tipArray.Add(content);
                }
                return tipArray;
            }
            catch (Exception ex)
            {
                //通常是xml文件中有特殊字符出现
                ex.GetBaseException();
            }

            return null;
        }

    }
}
