/*
 * Holds one card's byte id and display flags, and derives a numeric type from the id every time
 * the id is set.
 */
using UnityEngine;
using com.spring.paohuzi;

namespace com.spring.paohuzi.domain {
    public class CardData {

		private byte cardId;
		//牌类型
		private int cardType;     
		//该牌的操作
        public byte gameAction;
		public bool isVerso;
		public bool isAlpha;
		public bool isGrey;
	
		public CardData () {
		}
		
		/// <summary>
		/// The id setter is the only place cardType changes, and type itself is read-only.
		/// </summary>
		public byte id {
			get {
				return cardId;
			}
			set {
				cardId = value;
				setType ();
			}
		}

		public int type {
		    get {
		        return cardType;
		    }
		}

		public CardData clone() {
			// Because the copy goes through the id setter, the clone recomputes its type rather
			// than copying it.
			return new CardData(){ id=cardId, gameAction = gameAction, isVerso = isVerso, isAlpha = isAlpha, isGrey = isGrey};
		}
		
		/// <summary>
		/// Examples: id 10 gives 9 and id 60 gives 19. Id 1 gives 0 and id 9 gives 8. Id 51 gives
		/// 10 and id 59 gives 18. Ids below 50 therefore map to 0–9 and ids of 50 or more map to
		/// 10–19, by last digit.
		/// </summary>
		private void setType () {
            if(cardId % 10 == 0)
            {
                if(cardId >= 50)
                {
                    cardType = 19;
                }
                else
                {
                    cardType = 9;
                }
            }
            else
            {
                if(cardId >= 50)
                {
                    cardType = (cardId - 1) % 10 + 10;
                }
                else
                {
                    cardType = (cardId - 1) % 10;
                }
            }
		}
	}
}
