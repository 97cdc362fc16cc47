namespace com.spring.paodekuai.card
{
    /// <summary>
    /// Suit values match Card.type (id / 13, so 0–4). Pattern values 0–6 index the 7 rows of
    /// Card.suitType, and -1 (none) lies outside that range, so it must never be used as an index.
    /// </summary>
    public class CardEnum
    {

        ///<summary>
        /// 黑桃
        ///</summary>
        public const int CARD_TYPE_SPADES = 0;

        ///<summary>
        /// 红心
        ///</summary>
        public const int CARD_TYPE_HEARTS = 1;

        ///<summary>
        /// 梅花
        ///</summary>
        public const int CARD_TYPE_CLUBS = 2;

        ///<summary>
        /// 方块
        ///</summary>
        public const int CARD_TYPE_DIAMONDS = 3;

        ///<summary>
        /// 王牌
        ///</summary>
        public const int CARD_TYPE_JOKER = 4;

        ///<summary>
        /// 无
        ///</summary>
        public const int SUIC_PATTERNS_NO = -1;

        ///<summary>
        /// 单牌
        ///</summary>
        public const int SUIC_PATTERNS_SOLA = 0;


        ///<summary>
        /// 对牌
        ///</summary>
        public const int SUIC_PATTERNS_TWAIN = 1;

        ///<summary>
        /// 顺子牌
        ///</summary>
        public const int SUIC_PATTERNS_STRAIGHT = 2;

        ///<summary>
        /// 连对牌
        ///</summary>
        public const int SUIC_PATTERNS_JOINTWAIN = 3;

        ///<summary>
        /// 三张牌
        ///</summary>
        public const int SUIC_PATTERNS_THREE = 4;

        ///<summary>
        /// 三连牌
        ///</summary>
        public const int SUIC_PATTERNS_JOINTHREE = 5;

        ///<summary>
        /// 炸弹
        ///</summary>
        public const int SUIC_PATTERNS_BOMB = 6;
    }
}
