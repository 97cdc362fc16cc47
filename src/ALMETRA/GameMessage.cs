namespace ALMETRA
{
    /// <summary>
    /// Ids in Game.messageDict (Resources "Data", GameData/Message).
    /// </summary>
    public enum GameMessage
    {
        IOS_PAY_SUCCESS = 40,
        IOS_PAY_ERROR = 41
    }
}
