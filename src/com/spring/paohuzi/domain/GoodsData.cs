/*
 * A plain record for one recharge item, filled by DataXml.GoodsDict from attributes of the same
 * names.
 */
using UnityEngine;

namespace com.spring.paohuzi.domain {
    public class GoodsData  {
        public int id;                  // 商品
        public float price;             // 商品价格
        public long gold;
        public string iconId;           // 商品图标
        public string functionText;     // 功能说明
        public string priceText;        // 价格文本
        public string commodityID;      // 商品ID
	}
}
