/*
 * Two connection states, where disconnected is 0 and is therefore the default value.
 */
namespace YunvaIM
{
    public enum YvNet
    {
        YvNetDisconnect = 0,
        YvNetConnect = 1,
    }
}
