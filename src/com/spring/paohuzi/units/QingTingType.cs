namespace com.spring.paohuzi.units
{
    /// <summary>
    /// A player's result kind at game over (the WinFailStatus byte); no when the key is absent.
    /// kqingting and guan show the victory banner, no and gandiao the failure banner, and guan
    /// adds "(全关)" to the card count.
    /// </summary>
    public enum QingTingType : byte
    {
        no = 0,
        kqingting = 1,
        guan = 2,
        gandiao = 3
    }
}
