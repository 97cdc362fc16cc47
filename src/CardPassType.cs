/// <summary>
/// Holds three plain integers for a played card group: its type, number and count.
/// </summary>
public class CardPassType
{
    public int playCardType;
    public int playCardNumber;
    public int playCardCount;
}
