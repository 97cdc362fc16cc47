/*
 * Card kinds: ten S_ ranks, then ten L_ ranks.
 */
namespace com.spring.paohuzi.domain
{
	public enum CardType
	{
		S_One,
		S_Two,
		S_Three,
		S_Four,
		S_Five,
		S_Six,
		S_Seven,
		S_Eight,
		S_Nine,
		S_Ten,
		/// <summary>
		/// Each L_ value equals its S_ counterpart plus 10.
		/// </summary>
		L_One,
		L_Two,
		L_Three,
		L_Four,
		L_Five,
		L_Six,
		L_Seven,
		L_Eight,
		L_Nine,
		L_Ten
	}
}
