/*
 * Draws one playing card from NGUI sprites. InitCard stores a Card, shows its face with no shadow,
 * and picks rank and suit sprite names from card.number and card.type, using smaller variants for
 * mini cards. setDepthIndex stacks the card's layers so that cards with higher indices render
 * above lower ones, and the other show and hide methods toggle the back and the dark overlay.
 */
using UnityEngine;
using com.spring.paodekuai.card;

namespace com.spring.paodekuai.prefab
{
	public class CardSprite : MonoBehaviour
	{
		public UISprite versoGround;//扑克背面
		public UISprite frontGround;//扑克正面
		public UISprite upNumber;//扑克上方文字
		public UISprite upType;//扑克上方类型
		public UISprite downType;//扑克下方类型
		public UISprite blackShadow;//扑克黑色遮挡
		public Card card;
		private bool isMouseDown = false;
		public bool isShadow;//是否显示黑色遮挡
		public Vector3 cardPos = new Vector3(0, 0, 0);
		public void showVerso()
		{
			this.versoGround.gameObject.SetActive(true);
		}
		public void unShowVerso()
		{
			this.versoGround.gameObject.SetActive(false);
		}
		public Vector2 oldMousePosition = Vector2.zero;
		public Vector2 curMousePosition = Vector2.zero;
		public Vector2 nowMousePosition = Vector2.zero;
		/// <summary>
		/// A negative count, including the default -1, leaves the current depth untouched. isMini
		/// adds the "-s" suffix to the rank sprite and the "-mini" suffix to the top suit sprite.
		/// </summary>
		public void InitCard(Card card, int count = -1, bool isMini = false)
		{
			this.card = card;
			if (count >= 0)
			{
				setDepthIndex(count);
			}

			unShowVerso();//打开牌面
			unShowShadow();//关闭黑影

			if (isMini)
			{
				this.upNumber.spriteName = NumberSpriteName(card.number, card.type) + "-s";
			}
			else
			{
				//图片上方文字
				this.upNumber.spriteName = NumberSpriteName(card.number, card.type);
			}
			// MakePixelPerfect runs after spriteName is set so that the size follows the newly
			// chosen sprite.
			this.upNumber.MakePixelPerfect();//设置图片大小为原图大小
            if (isMini)
            {
				this.upType.spriteName = TypeSpriteName(card.type)+ "-mini";
			}
			else
			{
				//图片上方类型
				this.upType.spriteName = TypeSpriteName(card.type);
			}


			this.upType.MakePixelPerfect();

            //图片下方类型
            this.downType.spriteName = TypeSpriteName(card.number, card.type);


		}
		public CardSprite cardSprite;
		private bool isLeft;
		private bool isTouchEnter = false;
		private bool isFirstTouch = false;
		public bool getIsChecked
		{
			get { return isChecked; }
		}
		private bool isClick = false;
		private bool isChecked = false;
		private int depthIndex;
		/// <summary>
		/// Each card owns four depth slots starting at index*4: face +0, rank and suits +1, shadow
		/// +2, back +3. For index 2 that gives 8, 9, 10 and 11, and the next card starts at 12,
		/// above all of them. The collider's thickness also grows with the index, giving 0.3 for
		/// index 2.
		/// </summary>
		public void setDepthIndex(int index)
		{
			BoxCollider bc = this.gameObject.GetComponent<BoxCollider>();
			if (bc != null)
			{
				bc.size = new Vector3(bc.size.x, bc.size.y, (index + 1) * 0.1f);
			}

			this.depthIndex = index;
			int zIndex = index * 4;

			this.versoGround.depth = zIndex + 3;
			this.frontGround.depth = zIndex + 0;
			this.upNumber.depth = zIndex + 1;
            this.upType.depth = zIndex + 1;
			this.downType.depth = zIndex + 1;
			this.blackShadow.depth = zIndex + 2;
		}

		/* 黑色遮挡   */
		public void showShadow()
		{
            this.blackShadow.gameObject.SetActive(true);
        }

		public void unShowShadow()
		{
			this.blackShadow.gameObject.SetActive(false);
		}

		/// <summary>
		/// The rank comes from number and the colour letter from type, with types 0 and 2 sharing
		/// "b" and types 1 and 3 sharing "r". Numbers 0 to 7 map to 3 to 10, and 8 to 12 map to J,
		/// Q, K, A and 2. For example, number 5 with type 0 gives "8b", and number 11 with type 1
		/// gives "Ar".
		/// </summary>
		private string NumberSpriteName(int number, int type)
		{
			string str = string.Empty;
			//数字对应的扑克
			if (type == 0 || type == 2)
			{
				str = "b";
			}
			else if (type == 1 || type == 3)
			{
				str = "r";
			}
			if (number < 8)
			{
				str = (number + 3) + str;
			}
			else if (number == 12)
			{
				str = "2" + str;
			}
			else if (number == 11)
			{
				str = "A" + str;
			}
			else if (number == 10)
			{
				str = "K" + str;
			}
			else if (number == 9)
			{
				str = "Q" + str;
			}
			else if (number == 8)
			{
				str = "J" + str;
			}

			return str;

		}

		/**
		 * 右下方的扑克图案
		 */
		private string TypeSpriteName(int number, int type)
		{
			string str = string.Empty;
			switch (type)
			{
				case 0:
					str = "heitao";//黑桃
					break;
				case 1:
					str = "hongtao";//红桃
					break;
				case 2:
					str = "meihua";//梅花
					break;
				case 3:
					str = "fangkuai";//方块
					break;
			}

			return str;

		}
		private string TypeSpriteName(int type)
		{
			string str = string.Empty;
			switch (type)
			{
				case 0:
					str = "heitao_s";//黑桃
					break;
				case 2:
					str = "meihua_s";//梅花
					break;
				case 1:
					str = "hongtao_s";//红桃
					break;
				case 3:
					str = "fangkuai_s";//方块
					break;
			}

			return str;

		}

	}
}
