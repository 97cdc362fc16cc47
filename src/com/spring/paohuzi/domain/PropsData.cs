/*
 * A shop item record, filled from a Hashtable with byte keys and followed by a broadcast to
 * DataBase listeners. Only keys that are present are copied, so absent ones keep the earlier
 * values.
 */
using com.spring.paohuzi.socket;
using ALMETRA.Operations;
using System.Collections;

namespace com.spring.paohuzi.domain
{
    /// <summary>
    /// 游戏道具
    /// </summary>
    public class PropsData : DataBase
    {
        public int id;     // 道具ID
        public string name;   // 道具名称
        public int type;   // 道具类型
        public int count;   // 使用次数（使用之后变化）
        public int maxCount;   // 最大使用次数
        public int validDate;   // 有效期（单位为小时）
        public int price;  // 道具单价
        public int itemId;   // 道具类别Id
        public string description;   // 道具说明文字
        public bool isNew;
        public bool isHot;
        public bool isDiscount;   // 是否打折


        public PropsData()
        {

        }

        /**
         * id: 道具ID
            name: 道具名称
            type: 道具类型
            count: 使用次数 （使用后变化）
            maxCount: 最大使用次数
            validDate: 有效期 （小时）
            itemId: 道具类别Id
            description: 道具说明文字

         * 
         */
        public void parse(System.Collections.Hashtable pd)
        {
            // Keys must be boxed bytes, because a boxed int 77 would not match in the Hashtable.
            // Each cast below is an unboxing, so the value must have exactly the expected type, or
            // InvalidCastException is thrown.
            if (pd.ContainsKey((byte)77))
            {
                id = (int)pd[(byte)77];
            }

            if (pd.ContainsKey((byte)40))
            {
                name = (string)pd[(byte)40];
            }

            if (pd.ContainsKey((byte)19))
            {
                type = (int)pd[(byte)19];
            }

            if (pd.ContainsKey((byte)46))
            {
                count = (int)pd[(byte)46];
            }
            if (pd.ContainsKey((byte)79))
            {
                maxCount = (int)pd[(byte)79];
            }

            if (pd.ContainsKey((byte)68))
            {
                validDate = (int)pd[(byte)68];
            }


            if (pd.ContainsKey((byte)65))
            {
                price = (int)pd[(byte)65];
            }
            if (pd.ContainsKey((byte)22))
            {
                itemId = (int)pd[(byte)22];
            }

            if (pd.ContainsKey((byte)66))
            {
                description = (string)pd[(byte)66];
            }

            if (pd.ContainsKey((byte)73))
            {
                isNew = (bool)pd[(byte)73];
            }

            if (pd.ContainsKey((byte)74))
            {
                isHot = (bool)pd[(byte)74];
            }

            // Listeners run once, after all present fields are copied.
            broadcast();
        }
    }
}
