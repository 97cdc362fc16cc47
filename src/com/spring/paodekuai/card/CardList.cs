using System.Collections.Generic;

namespace com.spring.paodekuai.card
{
    /// <summary>
    /// 牌组用于中比较
    /// </summary>
    public class CardList
    {
        /// <summary>
        /// 自身牌组集合
        /// </summary>
        public List <Card> cardList = new  List <Card>();
        /// <summary>
        /// 如果是炸弹，数字代表炸弹个数
        /// </summary>
        public int cardValue;
        /// <summary>
        /// 牌数
        /// </summary>
        public int cardNumber;
        /// <summary>
        /// 是否已是最大牌了
        /// </summary>
        public bool isMaxType = false;
    }
}
