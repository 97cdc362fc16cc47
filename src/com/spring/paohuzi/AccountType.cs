/*
 * Five account types numbered 1 to 5, so a default 0 value matches none of them.
 */
namespace com.spring.paohuzi
{
    public enum AccountType
    {
        Spring = 1,
        QQ = 2,
        Sina = 3,
        Qihoo = 4,
        UC = 5

    }
}
