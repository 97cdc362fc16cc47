namespace ALMETRA
{
    /// <summary>
    /// Payment channel ids, sent as ParameterCode.PayId with CreateOrder.
    /// </summary>
    public enum PayChannel
    {
        Alipay = 1,
        Wechat = 2
    }
}
