namespace com.spring.paodekuai.card
{
    /// <summary>
    /// 牌 先花色，后点数
    /// </summary>
    public class Card
    {
        public int id;
        /// <summary>
        /// 花色，(0黑桃,1红心,2梅花,3方块,4王牌)
        /// </summary>
        public int type;
        /// <summary>
        /// 数字
        /// </summary>
        public int number;
        /// <summary>
        /// 7组牌型能否组成智能牌组
        /// </summary>
        public int[,] suitType = new int[7, 3];

        public Card(int id)
        {
            this.id = id;
            // Ids run in blocks of 13 per suit, so 0–12 give type 0 and 52 and above give type 4.
            type = id / 13;
            number = id % 13;
            // The number is shifted down by 2 and wrapped, so raw 0 and 1 become 11 and 12; for
            // example, id 14 gives type 1 and number 12.
            number -= 2;
            if (number < 0)
                number += 13;
        }

    }
}
