/*
 * Numbers the nine command channels 1 to 9 that a callback reports as its type.
 */
namespace YunvaIM
{
    public enum CmdChannel
    {
        IM_LOGIN = 1,
        IM_FRIEND = 2,
        IM_GROUPS = 3,
        IM_CHAT = 4,
        IM_CLOUND = 5,
        IM_CHANNEL = 6,
        IM_TROOPS = 7,
        IM_LBS = 8,
        IM_TOOLS = 9
    }
}
