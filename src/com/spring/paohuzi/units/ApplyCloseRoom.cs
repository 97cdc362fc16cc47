namespace com.spring.paohuzi.units
{
    /// <summary>
    /// The dissolve-room vote sent through GameClient.CloseShareRoom: MyCode asks for the
    /// dissolve, Agree and Reject are the other players' answers.
    /// </summary>
    public enum ApplyCloseRoom
    {
        MyCode = 0,
        Agree = 1,
        Reject = 2
    }
}
