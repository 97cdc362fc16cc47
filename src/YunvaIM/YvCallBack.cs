/*
 * Declares two callback shapes: one takes a channel and three unsigned ids, the other one typed
 * argument.
 */
namespace YunvaIM
{
    public delegate void YvCallBack(CmdChannel type, uint cmdid, uint parser, uint context);
    
    public delegate void Callback<T>(T arg1);
}
