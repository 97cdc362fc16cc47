/*
 * Sorts hands high to low, classifies played card lists into pattern codes, and builds candidate
 * plays that can beat a pattern already on the table. The shared state is each Card's suitType
 * table: row r belongs to pattern code r, column 0 is a membership flag and column 1 is a run
 * length. Prompt fills that table, and the pressing and choosing methods only read it, so a list
 * must go through cardListSort and then Prompt (Compare does this for a player's hand) before
 * those reads. chooseCardAi copies and sorts the hand, flags it, and pulls bombs out. It then
 * builds the candidates for one pattern, takes kickers from chooseAloneCard, and adds the bombs
 * last. Prompt writes into the Card objects themselves, so flagging a copied list also changes
 * what the original list sees.
 */
using com.spring.paohuzi.domain;
using garnotix.units;
using System;
using System.Collections.Generic;
namespace com.spring.paodekuai.card
{
	public class CardLogic
	{
		/// <summary>
		/// Each code from 0 to 6 is also the row index into a card's suitType table as filled by
		/// Prompt. The code -1 means a play fits no pattern and has no row.
		/// </summary>
		public const int SUIC_PATTERNS_NO = -1;
		
		public const int SUIC_PATTERNS_SOLA = 0;
		
		public const int SUIC_PATTERNS_TWAIN = 1;
		
		public const int SUIC_PATTERNS_STRAIGHT = 2;
		
		public const int SUIC_PATTERNS_JOINTWAIN = 3;
		
		public const int SUIC_PATTERNS_THREE = 4;
		
		public const int SUIC_PATTERNS_JOINTHREE = 5;
		
		public const int SUIC_PATTERNS_BOMB = 6;
		
		public CardLogic()
		{
		}
		
		/// <summary>
		/// Classifies user.playCardList and stores the play's top number in myPlayCardNumber and
		/// its length in myPlayCardCount. The list must be ordered high to low. The count starts at
		/// 1 because only the straight, pair-chain and triple-chain checks overwrite it. The first
		/// check that matches wins. Bomb is tested before three because four equal cards also hold
		/// three in a row, and isThree would accept them when the hand has at most four cards.
		/// </summary>
		public static int PlayCardType(PlayerData user)
		{
			user.myPlayCardCount = 1;
			int result;
			if (CardLogic.isSola(user))
			{
				result = SUIC_PATTERNS_SOLA;
			}
			else
			{
				if (CardLogic.isTwain(user))
				{
					result = SUIC_PATTERNS_TWAIN;
				}
				else
				{
					if (CardLogic.isJoinTwain(user))
					{
						result = SUIC_PATTERNS_JOINTWAIN;
					}
					else
					{
						if (CardLogic.isBomb(user))
						{
							result = SUIC_PATTERNS_BOMB;
						}
						else
						{
							if (CardLogic.isStraight(user))
							{
								result = SUIC_PATTERNS_STRAIGHT;
							}
							else
							{
								if (CardLogic.isThree(user))
								{
									result = SUIC_PATTERNS_THREE;
								}
								else
								{
									if (CardLogic.isJoinThree(user))
									{
										result = SUIC_PATTERNS_JOINTHREE;
									}
									else
									{
										result = SUIC_PATTERNS_NO;
									}
								}
							}
						}
					}
				}
			}
			return result;
		}
		
		/// <summary>
		/// Uses the same order as PlayCardType but has no single check and writes nothing to a
		/// player. A one-card list returns SUIC_PATTERNS_NO. A three-card play is accepted with 3
		/// to 5 cards whatever the hand size.
		/// </summary>
		public static int PlayCardTypes(List<Card> cardlist)
		{
			int result;
			if (CardLogic.isTwainType(cardlist))
			{
				result = SUIC_PATTERNS_TWAIN;
			}
			else
			{
				if (CardLogic.isJoinTwainType(cardlist))
				{
					result = SUIC_PATTERNS_JOINTWAIN;
				}
				else
				{
					if (CardLogic.isBombType(cardlist))
					{
						result = SUIC_PATTERNS_BOMB;
					}
					else
					{
						if (CardLogic.isStraightType(cardlist))
						{
							result = SUIC_PATTERNS_STRAIGHT;
						}
						else
						{
							if (CardLogic.isThreeType(cardlist))
							{
								result = SUIC_PATTERNS_THREE;
							}
							else
							{
								if (CardLogic.isJoinThreeType(cardlist))
								{
									result = SUIC_PATTERNS_JOINTHREE;
								}
								else
								{
									result = SUIC_PATTERNS_NO;
								}
							}
						}
					}
				}
			}
			return result;
		}
		
		/// <summary>
		/// Rebuilds the suitType flags on the player's hand. Methods that read those flags on
		/// user.cardList depend on this running first.
		/// </summary>
		public static void Compare(PlayerData user)
		{
			CardLogic.Prompt(user.cardList);
		}
		
		/// <summary>
		/// Checks only whether count cards are enough to answer a play of cardType; no numbers are
		/// compared. Chain types scale with cardTypeCount. For example, a chain of 3 pairs needs
		/// count 6, and a chain of 2 triples also needs 6, because kickers are not required here.
		/// </summary>
		public static bool isPressCardCount(int cardType, int cardTypeCount, int count, bool isPondCardBomb, PlayerData user)
		{
			bool result = false;
			// While isPondCardBomb and user.isBomb both hold, any four or more cards are enough,
			// whatever the pattern.
			if (isPondCardBomb && count >= 4 && user.isBomb)
			{
				result = true;
			}
			else
			{
				switch (cardType)
				{
				case SUIC_PATTERNS_SOLA:
					result = true;
					break;
				case SUIC_PATTERNS_TWAIN:
					if (count >= 2)
					{
						result = true;
					}
					break;
				case SUIC_PATTERNS_STRAIGHT:
					if (count >= cardTypeCount)
					{
						result = true;
					}
					break;
				case SUIC_PATTERNS_JOINTWAIN:
					if (count >= cardTypeCount * 2)
					{
						result = true;
					}
					break;
				case SUIC_PATTERNS_THREE:
					if (count >= 3)
					{
						result = true;
					}
					break;
				case SUIC_PATTERNS_JOINTHREE:
					if (count >= cardTypeCount * 3)
					{
						result = true;
					}
					break;
				case SUIC_PATTERNS_BOMB:
					if (count >= 4)
					{
						result = true;
					}
					break;
				}
			}
			return result;
		}
		
		/// <summary>
		/// Reads the Prompt flags on cardlist to decide whether any card starts an answer of
		/// cardType above cardNumber. For chains the number compared is the card's own number, not
		/// the chain's top. Column 1 holds the full run length, so it is compared with
		/// cardTypeCount.
		/// </summary>
		public static bool pressCardType(int cardType, int cardNumber, int cardTypeCount, List<Card> cardlist, bool isPondCardBomb, PlayerData user)
		{
			bool result = false;
			// A bomb play skips this shortcut and falls into the bomb case, so it needs a higher
			// bomb.
			if (isPondCardBomb && cardType != SUIC_PATTERNS_BOMB && user.isBomb)
			{
				result = true;
			}
			else
			{
				switch (cardType)
				{
				case SUIC_PATTERNS_SOLA:
				{
					// The list is sorted high to low, so cardlist[0] is the highest card and
					// decides the answer alone.
					Card card = cardlist[0];
					if (card.number > cardNumber)
					{
						result = true;
					}
					break;
				}
				case SUIC_PATTERNS_TWAIN:
					foreach (Card current in cardlist)
					{
						if (current.suitType[SUIC_PATTERNS_TWAIN, 0] == 1 && current.number > cardNumber)
						{
							result = true;
							break;
						}
					}
					break;
				case SUIC_PATTERNS_STRAIGHT:
					foreach (Card current2 in cardlist)
					{
						if (current2.suitType[SUIC_PATTERNS_STRAIGHT, 0] == 1 && current2.number > cardNumber && current2.suitType[SUIC_PATTERNS_STRAIGHT, 1] >= cardTypeCount)
						{
							result = true;
							break;
						}
					}
					break;
				case SUIC_PATTERNS_JOINTWAIN:
					foreach (Card current3 in cardlist)
					{
						if (current3.suitType[SUIC_PATTERNS_JOINTWAIN, 0] == 1 && current3.number > cardNumber && current3.suitType[SUIC_PATTERNS_JOINTWAIN, 1] >= cardTypeCount)
						{
							result = true;
							break;
						}
					}
					break;
				case SUIC_PATTERNS_THREE:
					foreach (Card current4 in cardlist)
					{
						if (current4.suitType[SUIC_PATTERNS_THREE, 0] == 1 && current4.number > cardNumber)
						{
							result = true;
							break;
						}
					}
					break;
				case SUIC_PATTERNS_JOINTHREE:
					foreach (Card current5 in cardlist)
					{
						if (current5.suitType[SUIC_PATTERNS_JOINTHREE, 0] == 1 && current5.number > cardNumber && current5.suitType[SUIC_PATTERNS_JOINTHREE, 1] >= cardTypeCount)
						{
							result = true;
							break;
						}
					}
					break;
				case SUIC_PATTERNS_BOMB:
					foreach (Card current6 in cardlist)
					{
						if (current6.suitType[SUIC_PATTERNS_BOMB, 0] == 1 && current6.number > cardNumber)
						{
							result = true;
							break;
						}
					}
					break;
				}
			}
			return result;
		}
		
		/// <summary>
		/// Rebuilds every card's suitType flags from scratch and returns true only when at least
		/// one bomb was found. The list must be sorted high to low so that equal numbers sit side
		/// by side. Each pass walks from the last, lowest card toward index 0.
		/// </summary>
		public static bool Prompt(List<Card> cardlist)
		{
			bool result = false;
			int i = cardlist.Count - 1;
			while (i >= 0)
			{
				Card card = cardlist[i];
				// After the reset, every card counts as a single with row 0 set, every other row
				// is cleared, and every length is 1.
				card.suitType[0, 0] = 1;
				card.suitType[0, 1] = 1;
				for (int j = 1; j < card.suitType.GetLength(0); j++)
				{
					card.suitType[j, 0] = 0;
					card.suitType[j, 1] = 1;
				}
				i--;
			}
			int k = cardlist.Count - 1;
			while (k >= 0)
			{
				Card card2 = cardlist[k];
				// A bomb also sets the triple and pair rows, so bomb cards can later fill triple
				// and pair chains. The row 6 guard stops the three other cards of a found bomb
				// from being tested again.
				if (card2.suitType[6, 0] == 0 && k >= 3)
				{
					Card card3 = cardlist[k - 1];
					Card card4 = cardlist[k - 2];
					Card card5 = cardlist[k - 3];
					if (card2.number == card3.number && card3.number == card4.number && card4.number == card5.number)
					{
						card2.suitType[0, 0] = 1;
						card2.suitType[4, 0] = 1;
						card2.suitType[1, 0] = 1;
						card2.suitType[6, 0] = 1;
						card3.suitType[0, 0] = 1;
						card3.suitType[4, 0] = 1;
						card3.suitType[1, 0] = 1;
						card3.suitType[6, 0] = 1;
						card4.suitType[0, 0] = 1;
						card4.suitType[4, 0] = 1;
						card4.suitType[1, 0] = 1;
						card4.suitType[6, 0] = 1;
						card5.suitType[0, 0] = 1;
						card5.suitType[4, 0] = 1;
						card5.suitType[1, 0] = 1;
						card5.suitType[6, 0] = 1;
						result = true;
					}
				}
				// A triple also sets the pair row. The row 4 guard skips cards that a bomb or an
				// earlier triple has already marked.
				if (card2.suitType[4, 0] == 0 && k >= 2)
				{
					Card card6 = cardlist[k - 1];
					Card card7 = cardlist[k - 2];
					if (card2.number == card6.number && card6.number == card7.number)
					{
						card2.suitType[0, 0] = 1;
						card2.suitType[4, 0] = 1;
						card2.suitType[1, 0] = 1;
						card6.suitType[0, 0] = 1;
						card6.suitType[4, 0] = 1;
						card6.suitType[1, 0] = 1;
						card7.suitType[0, 0] = 1;
						card7.suitType[4, 0] = 1;
						card7.suitType[1, 0] = 1;
					}
				}
				// For three or more equal cards this pair test finds its cards already marked, so
				// only a lone pair is set here.
				if (card2.suitType[1, 0] == 0 && k > 0)
				{
					Card card8 = cardlist[k - 1];
					if (card2.number == card8.number)
					{
						card2.suitType[0, 0] = 1;
						card2.suitType[1, 0] = 1;
						card8.suitType[0, 0] = 1;
						card8.suitType[1, 0] = 1;
					}
				}
				k--;
			}
			// Chain pass, run from the lowest card up. steps counts distinct rank steps and span
			// counts every card spanned, duplicates included, so the marking loop reaches each
			// card of the run. The number 12 is excluded from straights and ends a run.
			int l = cardlist.Count - 1;
			while (l >= 0)
			{
				Card card9 = cardlist[l];
				// Requiring l >= 4 ensures at least five cards lie from index l up to index 0, the
				// fewest a straight can use.
				if (card9.suitType[2, 0] == 0 && card9.number != 12 && l >= 4)
				{
					Card card10 = card9;
					int steps = 0;
					int span = 0;
					for (int m = l - 1; m >= 0; m--)
					{
						Card card11 = cardlist[m];
						if (card11.number == 12)
						{
							break;
						}
						int diff = card11.number - card10.number;
						card10 = card11;
						if (diff == 1)
						{
							steps++;
							span++;
						}
						else
						{
							if (diff == 0)
							{
								span++;
							}
							else
							{
								break;
							}
						}
					}
					// A straight needs 5 distinct numbers, that is 4 steps. For example,
					// 3,4,4,5,6,7 gives steps=4 and span=5, so all six cards get length 5.
					if (steps >= 4)
					{
						while (span >= 0)
						{
							Card card12 = cardlist[l - span];
							card12.suitType[0, 0] = 1;
							card12.suitType[2, 0] = 1;
							card12.suitType[2, 1] = steps + 1;
							span--;
						}
					}
				}
				// Triple chains start only at a card with the triple row set (bomb cards included)
				// and at least five cards above it. The walk stops at the first card without the
				// triple row. For example, 5,5,5,6,6,6 gives steps=1 and span=5, so all six cards
				// get length 2. One step means two triples.
				if (card9.suitType[5, 0] == 0 && card9.suitType[4, 0] != 0 && l >= 5)
				{
					Card card13 = card9;
					int steps = 0;
					int span = 0;
					for (int n = l - 1; n >= 0; n--)
					{
						Card card14 = cardlist[n];
						int diff = card14.number - card13.number;
						card13 = card14;
						if (card14.suitType[4, 0] == 0)
						{
							break;
						}
						if (diff == 1)
						{
							steps++;
							span++;
						}
						else
						{
							if (diff == 0)
							{
								span++;
							}
							else
							{
								break;
							}
						}
					}
					if (steps >= 1)
					{
						while (span >= 0)
						{
							Card card15 = cardlist[l - span];
							card15.suitType[0, 0] = 1;
							card15.suitType[5, 0] = 1;
							card15.suitType[5, 1] = steps + 1;
							span--;
						}
					}
				}
				// Triple and bomb cards carry the pair row too, so they can join pair chains. For
				// example, 7,7,7,8,8 gives steps=1 and span=4, and all five cards get length 2.
				if (card9.suitType[3, 0] == 0 && card9.suitType[1, 0] != 0 && l >= 3)
				{
					Card card16 = card9;
					int steps = 0;
					int span = 0;
					for (int m = l - 1; m >= 0; m--)
					{
						Card card17 = cardlist[m];
						int diff = card17.number - card16.number;
						card16 = card17;
						if (card17.suitType[1, 0] == 0)
						{
							break;
						}
						if (diff == 1)
						{
							steps++;
							span++;
						}
						else
						{
							if (diff == 0)
							{
								span++;
							}
							else
							{
								break;
							}
						}
					}
					if (steps >= 1)
					{
						while (span >= 0)
						{
							Card card18 = cardlist[l - span];
							card18.suitType[0, 0] = 1;
							card18.suitType[3, 0] = 1;
							card18.suitType[3, 1] = steps + 1;
							span--;
						}
					}
				}
				l--;
			}
			return result;
		}
		
		/// <summary>
		/// Returns true when none of the rows from roun to the last one is flagged. Prompt sets row
		/// 0 on every card, so roun 0 never passes. With roun 1 only cards in no pattern beyond a
		/// single pass. Each higher roun ignores one more row, so at 6 only cards with the bomb row
		/// set are refused.
		/// </summary>
		public static bool isChoose(Card card, int roun)
		{
			for (int i = roun; i < card.suitType.GetLength(0); i++)
			{
				if (card.suitType[i, 0] == 1)
				{
					return false;
				}
			}
			return true;
		}
		
		/// <summary>
		/// Picks up to minCount filler cards and removes each picked card from cardList by type and
		/// number. The order of preference is: singles below 12, then pairs, then cards past the
		/// fifth in straights longer than five, then the tail of pair chains longer than two pairs,
		/// and last any card isChoose allows as round rises. The flags in cardList must come from a
		/// Prompt run on that list.
		/// </summary>
		public static List<Card> chooseAloneCard(List<Card> cardList, int round, int minCount)
		{
			List<CardList> groups = PlayCardAis.groupCardType(cardList);
			List<Card> chosen = new List<Card>();
			bool singleKept = false;
			Card card = new Card(1);
			PublicUnits.sortList<CardList>(groups, new string[]
			{
				"cardNumber:d"
			});
			for (int i = groups.Count - 1; i >= 0; i--)
			{
				CardList cardList2 = groups[i];
				// A single with number 12 is never taken in this step, and the chosen.Count check
				// keeps this step at minCount or fewer.
				if (cardList2.cardValue == SUIC_PATTERNS_SOLA && chosen.Count < minCount)
				{
					Card card2 = cardList2.cardList[0];
					if (card2.number < 12)
					{
						chosen.Add(card2);
						CardLogic.removeCard(card2, cardList);
						singleKept = true;
					}
				}
			}
			// The loop below trims excess singles from the end. card is set to chosen[0], the
			// highest single kept, so it can be swapped out later if a lower pair would fill the
			// last slot instead.
			CardLogic.cardListSort(chosen);
			for (int j = chosen.Count - 1; j >= 0; j--)
			{
				if (chosen.Count > minCount)
				{
					Card card3 = chosen[j];
					chosen.Remove(card3);
				}
				else
				{
					card = chosen[0];
					break;
				}
			}
			// The pass over pairs runs only when singles did not fill every slot.
			if (chosen.Count < minCount)
			{
				PublicUnits.sortList<CardList>(groups, new string[]
				{
					"cardNumber:d"
				});
				for (int j = groups.Count - 1; j >= 0; j--)
				{
					CardList cardList3 = groups[j];
					if (cardList3.cardValue == SUIC_PATTERNS_TWAIN)
					{
						for (int k = 0; k < cardList3.cardList.Count; k++)
						{
							// When only one slot is left, a kept single that outranks the pair
							// goes back. For example, minCount 2 with a single 9 kept meets a pair
							// of 4s: 9 > 4, so the 9 returns to cardList and both 4s are taken.
							if (minCount - chosen.Count == 1 && k == 0 && singleKept && card.number > cardList3.cardList[0].number)
							{
								chosen.Remove(card);
								cardList.Add(card);
								singleKept = false;
							}
							if (chosen.Count >= minCount)
							{
								break;
							}
							Card card4 = cardList3.cardList[k];
							chosen.Add(card4);
							CardLogic.removeCard(card4, cardList);
						}
					}
				}
			}
			if (chosen.Count < minCount)
			{
				foreach (CardList current in groups)
				{
					if (current.cardValue == SUIC_PATTERNS_STRAIGHT && current.cardList.Count > 5)
					{
						// Only positions 5 and above are taken, from the group's end, so the
						// group's first five cards stay in cardList.
						for (int k = current.cardList.Count - 1; k >= 5; k--)
						{
							if (chosen.Count >= minCount)
							{
								break;
							}
							Card card5 = current.cardList[k];
							chosen.Add(card5);
							CardLogic.removeCard(card5, cardList);
						}
					}
				}
			}
			CardLogic.cardListSort(chosen);
			if (chosen.Count < minCount)
			{
				PublicUnits.sortList<CardList>(groups, new string[]
				{
					"cardNumber:d"
				});
				for (int k = groups.Count - 1; k >= 0; k--)
				{
					CardList cardList4 = groups[k];
					if (cardList4.cardValue == SUIC_PATTERNS_JOINTWAIN)
					{
						if (cardList4.cardList.Count > 3)
						{
							// Positions 4 and above are taken, so the group's first four cards
							// stay in cardList.
							for (int l = cardList4.cardList.Count - 1; l >= 4; l--)
							{
								// With one slot left at an odd position, the highest chosen card
								// goes back when it outranks the group's first card, which leaves
								// room for a whole pair.
								if (minCount - chosen.Count == 1 && l % 2 == 1 && chosen.Count > 0 && chosen[0].number > cardList4.cardList[0].number)
								{
									Card putBack = chosen[0];
									chosen.Remove(putBack);
									cardList.Add(putBack);
								}
								if (chosen.Count >= minCount)
								{
									break;
								}
								Card card6 = cardList4.cardList[l];
								chosen.Add(card6);
								CardLogic.removeCard(card6, cardList);
							}
						}
					}
				}
			}
			if (chosen.Count < minCount && cardList.Count > 0)
			{
				do
				{
					// round is raised before the first scan, so a caller passing 0 starts at round
					// 1. The loop ends at round 6 even if slots remain.
					round++;
					for (int l = cardList.Count - 1; l >= 0; l--)
					{
						Card card7 = cardList[l];
						if (CardLogic.isChoose(card7, round))
						{
							chosen.Add(card7);
							CardLogic.removeCard(card7, cardList);
						}
					}
				}
				while (chosen.Count < minCount && round < 6);
			}
			return chosen;
		}
		
		/// <summary>
		/// Returns the index of the first group whose cards all pass isChoose, raising round one
		/// step at a time from round+1 up to 6. This prefers groups free of higher patterns. For
		/// example, starting from 0, a group of plain singles is found at round 1, while a group
		/// holding a pair-flagged card waits for round 2. The result is -1 for an empty list or
		/// when no group qualifies by round 6.
		/// </summary>
		public static int chooseCardList(List<CardList> cardLists, int round)
		{
			bool allChoosable = false;
			int result = -1;
			if (cardLists.Count > 0)
			{
				do
				{
					round++;
					for (int i = 0; i < cardLists.Count; i++)
					{
						CardList cardList = cardLists[i];
						allChoosable = true;
						List<Card> cardList2 = cardList.cardList;
						for (int j = 0; j < cardList2.Count; j++)
						{
							Card card = cardList2[j];
							if (!CardLogic.isChoose(card, round))
							{
								allChoosable = false;
							}
						}
						if (allChoosable)
						{
							result = i;
							break;
						}
					}
				}
				while (!allChoosable && round < 6);
			}
			return result;
		}
		
		/// <summary>
		/// Cards are matched by type and number, not by reference, so a card taken from a copied
		/// list can be removed from another list that holds it.
		/// </summary>
		public static void removeCard(Card reCard, List<Card> cardList)
		{
			for (int i = 0; i < cardList.Count; i++)
			{
				Card card = cardList[i];
				if (card.type == reCard.type && card.number == reCard.number)
				{
					cardList.Remove(card);
				}
			}
		}
		
		public static void removeCardList(List<Card> reCardList, List<Card> cardList)
		{
			for (int i = 0; i < reCardList.Count; i++)
			{
				Card reCard = reCardList[i];
				CardLogic.removeCard(reCard, cardList);
			}
		}
		
		/// <summary>
		/// Moves each bomb out of userCardListClong into its own group with value 6, using the
		/// Prompt flags. Walking from the end, the first flagged card met is the bomb's lowest
		/// position, so the three cards above it at i-1 to i-3 are the rest of the bomb. After four
		/// removals, i -= 3 plus the loop's i-- lands on the card just above the removed bomb.
		/// </summary>
		public static void playHandBomb(List<CardList> playHandCardList, List<Card> userCardListClong)
		{
			for (int i = userCardListClong.Count - 1; i > 0; i--)
			{
				Card card = userCardListClong[i];
				List<Card> list = new List<Card>();
				if (card.suitType[SUIC_PATTERNS_BOMB, 0] == 1)
				{
					Card item = userCardListClong[i - 1];
					Card item2 = userCardListClong[i - 2];
					Card item3 = userCardListClong[i - 3];
					list.Add(card);
					list.Add(item);
					list.Add(item2);
					list.Add(item3);
					userCardListClong.Remove(card);
					userCardListClong.Remove(item);
					userCardListClong.Remove(item2);
					userCardListClong.Remove(item3);
					CardList cardList = new CardList();
					cardList.cardList = list;
					cardList.cardValue = 6;
					playHandCardList.Add(cardList);
					i -= 3;
				}
			}
		}
		
		/// <summary>
		/// Returns candidate plays of cardType that beat cardNumber, lowest first, with chains
		/// built to length Count, and then every bomb. All cases except the triple chain work on a
		/// sorted copy of user.cardList, so the player's own list keeps its order.
		/// </summary>
		public static List<CardList> chooseCardAi(PlayerData user, int cardType, int cardNumber, int Count, bool isAlong = false)
		{
			List<CardList> list = new List<CardList>();
			List<Card> cardlist = new List<Card>(user.cardList.ToArray());
			CardLogic.cardListSort(cardlist);
			CardLogic.Prompt(cardlist);
			List<CardList> bombs = new List<CardList>();
			if (cardType != SUIC_PATTERNS_BOMB)
			{
				// For any non-bomb target, the bombs are pulled out first. The second Prompt then
				// clears the pair and triple rows that bomb cards had set. As a result, bomb cards
				// never appear inside other candidates and are offered only at the end as whole
				// bombs.
				CardLogic.playHandBomb(bombs, cardlist);
			}
			CardLogic.Prompt(cardlist);
			switch (cardType)
			{
			case SUIC_PATTERNS_SOLA:
			{
				int lastNumber = 0;
				// A hand of bombs only leaves the working copy empty; its bombs follow below.
				if (isAlong && cardlist.Count > 0)
				{
					List<Card> list3 = new List<Card>();
					Card card = cardlist[0];
					if (card.number > cardNumber)
					{
						list3.Add(card);
						CardList cardList = new CardList();
						cardList.cardList = list3;
						cardList.cardValue = 0;
						list.Add(cardList);
					}
				}
				else
				{
					// Each distinct number above cardNumber gives one single, lowest first.
					// Removing the card at i does not shift the lower indices still to be scanned.
					for (int i = cardlist.Count - 1; i >= 0; i--)
					{
						Card card2 = cardlist[i];
						if (card2.number > cardNumber && lastNumber != card2.number)
						{
							lastNumber = card2.number;
							List<Card> list4 = new List<Card>();
							list4.Add(card2);
							CardList cardList2 = new CardList();
							cardList2.cardList = list4;
							cardList2.cardValue = 0;
							list.Add(cardList2);
							cardlist.Remove(card2);
						}
					}
				}
				break;
			}
			case SUIC_PATTERNS_TWAIN:
			{
				int lastNumber = -1;
				for (int j = cardlist.Count - 1; j >= 0; j--)
				{
					Card card3 = cardlist[j];
					List<Card> list5 = new List<Card>();
					// Scanning from the end, the first card of a pair met is its lower position,
					// so its partner is at j-1, and j-- skips that partner. lastNumber stops the
					// third card of a triple from giving a second pair of the same number.
					if (card3.suitType[SUIC_PATTERNS_TWAIN, 0] == 1 && card3.number > cardNumber && card3.number != lastNumber)
					{
						lastNumber = card3.number;
						Card item = cardlist[j - 1];
						list5.Add(card3);
						list5.Add(item);
						CardList cardList3 = new CardList();
						cardList3.cardList = list5;
						cardList3.cardValue = 1;
						list.Add(cardList3);
						cardlist.Remove(card3);
						cardlist.Remove(item);
						j--;
					}
				}
				break;
			}
			case SUIC_PATTERNS_STRAIGHT:
			{
				int lastTop = -1;
				for (int k = cardlist.Count - 1; k >= 0; k--)
				{
					List<Card> list6 = new List<Card>();
					Card card4 = cardlist[k];
					// Example with hand 9,8,7,6,5,4,3, Count 5 and cardNumber 6. Starts at 3 to 6
					// fail; 7 collects 6,5,4,3 below it; 8 gives 8 to 4; 9 gives 9 to 5.
					// Candidates overlap because nothing is removed from the copy.
					if (card4.suitType[SUIC_PATTERNS_STRAIGHT, 0] == 1 && card4.number > cardNumber && card4.suitType[SUIC_PATTERNS_STRAIGHT, 1] >= Count && card4.number > lastTop)
					{
						list6.Add(card4);
						Card card5 = card4;
						int needed = Count - 1;
						// Cards below card4 are collected first, so card4 is the candidate's top
						// and beats cardNumber. Equal numbers are skipped. Only when too few lower
						// cards exist does the second walk extend upward.
						for (int l = k + 1; l < cardlist.Count; l++)
						{
							Card card6 = cardlist[l];
							int step = card5.number - card6.number;
							if (step == 1 && card6.number != 12)
							{
								needed--;
								card5 = card6;
								list6.Add(card6);
								if (needed == 0)
								{
									break;
								}
							}
							else
							{
								if (step != 0)
								{
									break;
								}
							}
						}
						if (needed > 0)
						{
							card5 = card4;
							for (int l = k - 1; l >= 0; l--)
							{
								Card card7 = cardlist[l];
								int step = card7.number - card5.number;
								if (step == 1 && card7.number != 12)
								{
									needed--;
									list6.Add(card7);
									card5 = card7;
									if (needed == 0)
									{
										break;
									}
								}
								else
								{
									if (step != 0)
									{
										break;
									}
								}
							}
						}
						CardList cardList4 = new CardList();
						cardList4.cardList = list6;
						CardLogic.cardListSort(cardList4.cardList);
						cardList4.cardValue = 2;
						list.Add(cardList4);
						// After the descending sort, list6[0] is the candidate's highest card. The
						// next start must lie above it, so each candidate has a higher top than
						// the one before.
						lastTop = list6[0].number;
					}
				}
				break;
			}
			case SUIC_PATTERNS_JOINTWAIN:
			{
				int lastTop = -1;
				for (int m = cardlist.Count - 1; m >= 0; m--)
				{
					List<Card> list7 = new List<Card>();
					Card card8 = cardlist[m];
					// Example with hand 6,6,5,5,4,4, Count 2 and cardNumber 4. The first 5 met
					// collects 4,4 below, then its partner 5, giving 5,5,4,4 with lastTop 5. The
					// other 5 fails the lastTop test. The first 6 met gives 6,6,5,5.
					if (card8.suitType[SUIC_PATTERNS_JOINTWAIN, 0] == 1 && card8.number > cardNumber && card8.suitType[SUIC_PATTERNS_JOINTWAIN, 1] >= Count && card8.number > lastTop)
					{
						Card card9 = card8;
						int needed = Count - 1;
						int sameCount = 0;
						list7.Add(card8);
						for (int n = m + 1; n < cardlist.Count; n++)
						{
							Card card10 = cardlist[n];
							if (card10.suitType[SUIC_PATTERNS_JOINTWAIN, 0] != 1)
							{
								break;
							}
							int step = card9.number - card10.number;
							if (step == 1)
							{
								if (needed == 0)
								{
									break;
								}
								sameCount = 0;
								needed--;
								card9 = card10;
								list7.Add(card10);
							}
							else
							{
								if (step == 0)
								{
									// sameCount < 1 allows one extra card per number, so each
									// number gives exactly two cards even when it comes from a
									// triple.
									if (sameCount < 1)
									{
										sameCount++;
										list7.Add(card10);
									}
								}
								else
								{
									if (step != 0)
									{
										break;
									}
								}
							}
						}
						if (needed > 0)
						{
							card9 = card8;
							sameCount = 0;
							for (int n = m - 1; n >= 0; n--)
							{
								Card card11 = cardlist[n];
								if (card11.suitType[SUIC_PATTERNS_JOINTWAIN, 0] != 1)
								{
									break;
								}
								int step = card11.number - card9.number;
								if (step == 1)
								{
									if (needed == 0)
									{
										break;
									}
									sameCount = 0;
									needed--;
									list7.Add(card11);
									card9 = card11;
								}
								else
								{
									if (step == 0)
									{
										if (sameCount < 1)
										{
											sameCount++;
											list7.Add(card11);
										}
									}
									else
									{
										if (step != 0)
										{
											break;
										}
									}
								}
							}
						}
						else
						{
							// The downward walk filled the chain, but card8's own partner just
							// above it at m-1 is still missing. When the upward walk runs instead,
							// it picks that partner up as its first equal card.
							card9 = cardlist[m - 1];
							list7.Add(card9);
						}
						CardList cardList5 = new CardList();
						cardList5.cardList = list7;
						cardList5.cardValue = 3;
						CardLogic.cardListSort(cardList5.cardList);
						list.Add(cardList5);
						lastTop = list7[0].number;
					}
				}
				break;
			}
			case SUIC_PATTERNS_THREE:
			{
				int lastNumber = -1;
				for (int i = cardlist.Count - 1; i >= 0; i--)
				{
					Card card12 = cardlist[i];
					List<Card> list8 = new List<Card>();
					if (card12.suitType[SUIC_PATTERNS_THREE, 0] == 1 && card12.number > cardNumber && card12.number != lastNumber)
					{
						lastNumber = card12.number;
						// Bombs were already pulled out, so the two cards above the first triple
						// card met are its partners.
						Card card13 = cardlist[i - 1];
						Card card14 = cardlist[i - 2];
						list8.Add(card12);
						list8.Add(card13);
						list8.Add(card14);
						// Kickers come from a copy of the working hand minus the triple.
						// chooseAloneCard removes cards only from that copy.
						List<Card> cardList6 = new List<Card>(cardlist.ToArray());
						CardLogic.removeCardList(list8, cardList6);
						CardLogic.Prompt(cardList6);
						List<Card> kickers = CardLogic.chooseAloneCard(cardList6, 0, 2);
						// Prompt and chooseAloneCard rebuilt the flags of the cards shared with the
						// working hand, so they are set again for the next triple.
						CardLogic.Prompt(cardlist);
						for (int j = 0; j < kickers.Count; j++)
						{
							if (list8.Count < 5)
							{
								list8.Add(kickers[j]);
							}
						}
						// A full triple with two kickers is offered. If the player holds fewer
						// than five cards, the triple goes out with whatever kickers were found.
						if (list8.Count == 5 || user.cardList.Count < 5)
						{
							CardList cardList7 = new CardList();
							cardList7.cardList = list8;
							cardList7.cardValue = 4;
							list.Add(cardList7);
						}
					}
				}
				break;
			}
			case SUIC_PATTERNS_JOINTHREE:
			{
				int lastNumber = -1;
				// This case scans user.cardList rather than the working copy, so it relies on the
				// flags Compare or Prompt left on the player's own cards. The chain grows upward
				// from card15, so its top, Count - 1 above card15, is what must beat the table.
				for (int i = user.cardList.Count - 1; i >= 0; i--)
				{
					Card card15 = user.cardList[i];
					List<Card> list10 = new List<Card>();
					if (card15.suitType[SUIC_PATTERNS_JOINTHREE, 0] == 1 && card15.number + Count - 1 > cardNumber && card15.suitType[SUIC_PATTERNS_JOINTHREE, 1] >= Count && card15.number != lastNumber)
					{
						lastNumber = card15.number;
						int needed = Count - 1;
						Card card16 = card15;
						int sameCount = 0;
						list10.Add(card15);
						// The walk goes upward from card15 and takes at most three cards per
						// number (sameCount < 2), so a bomb number gives only three of its cards.
						// It stops at the next number once Count numbers are in. For example,
						// Count 2 starting on the lowest 5 of 6,6,6,5,5,5 collects all six cards
						// and leaves needed at 0. user.cardList must be in the same high-to-low
						// order for the steps to read as +1.
						for (int j = i - 1; j >= 0; j--)
						{
							Card card17 = user.cardList[j];
							if (card17.suitType[SUIC_PATTERNS_JOINTHREE, 0] != 1)
							{
								break;
							}
							int step = card17.number - card16.number;
							if (step == 0)
							{
								if (sameCount < 2)
								{
									sameCount++;
									list10.Add(card17);
								}
							}
							else
							{
								if (step != 1)
								{
									break;
								}
								if (needed <= 0)
								{
									break;
								}
								needed--;
								card16 = card17;
								sameCount = 0;
								list10.Add(card17);
							}
						}
						CardLogic.cardListSort(list10);
						// Kickers come from the working copy, with bombs already removed, minus
						// the chain's cards.
						List<Card> cardList8 = new List<Card>(cardlist.ToArray());
						CardLogic.removeCardList(list10, cardList8);
						CardLogic.Prompt(cardList8);
						List<Card> kickers = CardLogic.chooseAloneCard(cardList8, 0, Count * 2);
						// Prompt and chooseAloneCard rebuilt the flags of the cards shared with the
						// hand, so they are set again for the next start.
						CardLogic.Prompt(cardlist);
						for (int k = 0; k < kickers.Count; k++)
						{
							if (list10.Count < Count * 5)
							{
								list10.Add(kickers[k]);
							}
						}
						// Each triple in the chain carries two kickers, so a chain of Count
						// triples totals Count*5 cards. For example, 2 triples make 10 cards.
						// Shorter hands are allowed only when the player holds fewer cards than
						// that. A chain that ran out before Count triples (needed still above 0)
						// is not offered.
						if (needed == 0 && (list10.Count == Count * 5 || user.cardList.Count < Count * 5))
						{
							CardList cardList9 = new CardList();
							cardList9.cardList = list10;
							cardList9.cardValue = 5;
							list.Add(cardList9);
						}
					}
				}
				break;
			}
			case SUIC_PATTERNS_BOMB:
			{
				// Bombs were not pulled out for this case. The position rule is the same as in
				// playHandBomb, and only bombs above cardNumber are offered.
				for (int i = cardlist.Count - 1; i > 0; i--)
				{
					Card card18 = cardlist[i];
					List<Card> list12 = new List<Card>();
					if (card18.suitType[SUIC_PATTERNS_BOMB, 0] == 1 && card18.number > cardNumber)
					{
						Card item2 = cardlist[i - 1];
						Card item3 = cardlist[i - 2];
						Card item4 = cardlist[i - 3];
						list12.Add(card18);
						list12.Add(item2);
						list12.Add(item3);
						list12.Add(item4);
						cardlist.Remove(card18);
						cardlist.Remove(item2);
						cardlist.Remove(item3);
						cardlist.Remove(item4);
						CardList cardList10 = new CardList();
						cardList10.cardValue = 6;
						cardList10.cardList = list12;
						list.Add(cardList10);
						i -= 3;
					}
				}
				break;
			}
			}
			// The bombs pulled out earlier go after every regular candidate.
			for (int i = 0; i < bombs.Count; i++)
			{
				CardList item = bombs[i];
				list.Add(item);
			}
			return list;
		}
		
		/// <summary>
		/// Walks user.cardList from index id down to index 1. For each bomb number it adds one
		/// group holding the flagged card and the three above it. Cards are not removed, and no
		/// cardValue is set. The Prompt flags must already be on user.cardList. num stops the other
		/// three cards of the same bomb from adding more groups.
		/// </summary>
		public static void addBomb(int id, PlayerData user, List<CardList> cardLists)
		{
			int num = -1;
			for (int i = id; i > 0; i--)
			{
				Card card = user.cardList[i];
				List<Card> list = new List<Card>();
				if (card.suitType[SUIC_PATTERNS_BOMB, 0] == 1 && card.number != num)
				{
					Card item = user.cardList[i - 1];
					Card item2 = user.cardList[i - 2];
					Card item3 = user.cardList[i - 3];
					num = card.number;
					list.Add(card);
					list.Add(item);
					list.Add(item2);
					list.Add(item3);
					CardList cardList = new CardList();
					cardList.cardList = list;
					cardLists.Add(cardList);
				}
			}
		}
		
		/// <summary>
		/// Takes a high-to-low list of cards. With five or more, it returns the first run from the
		/// lowest card with at least five consecutive numbers, skipping duplicates and leaving out
		/// number 12, or null if there is none. For example, 9,8,7,6,5,5,3 restarts at 5 after the
		/// gap from 3 and returns 5,6,7,8,9. With exactly three cards it returns a pair, as
		/// described below.
		/// </summary>
		public static List<Card> SlideChooseCard(List<Card> cards)
		{
			List<Card> chosen = new List<Card>();
			List<Card> result;
			if (cards.Count >= 5)
			{
				Card card = cards[cards.Count - 1];
				Card card2 = card;
				int length = 1;
				chosen.Add(card);
				for (int i = cards.Count - 2; i >= 0; i--)
				{
					Card card3 = cards[i];
					int diff = card3.number - card2.number;
					if (diff == 1)
					{
						length++;
						card2 = card3;
						if (card3.number != 12)
						{
							chosen.Add(card3);
						}
					}
					else
					{
						if (diff != 0)
						{
							// A gap restarts the run only while fewer than five cards are
							// collected. Later cards are higher still, so they cannot extend a
							// finished run.
							if (chosen.Count < 5)
							{
								card2 = card3;
								chosen.Clear();
								if (card3.number != 12)
								{
									chosen.Add(card3);
								}
							}
						}
					}
				}
				if (chosen.Count >= 5)
				{
					result = chosen;
					return result;
				}
			}
			else
			{
				// Three cards give a pair only when two adjacent cards match and the third
				// differs. A triple, three different cards, or a four-card list gives null.
				if (cards.Count == 3)
				{
					Card card4 = cards[0];
					Card card5 = cards[1];
					Card card6 = cards[2];
					if (card4.number == card5.number && card5.number != card6.number)
					{
						chosen.Add(card4);
						chosen.Add(card5);
						result = chosen;
						return result;
					}
					if (card4.number != card5.number && card5.number == card6.number)
					{
						chosen.Add(card5);
						chosen.Add(card6);
						result = chosen;
						return result;
					}
				}
			}
			result = null;
			return result;
		}
		
		/// <summary>
		/// Compare rebuilds the flags on user.cardList. Those flags reach playCardList[0] only when
		/// that card is one of the Card objects in user.cardList. The anchor is returned with its
		/// same-number cards of other types: one for a pair, two for a three, three for a bomb. Any
		/// other cardType returns the anchor alone. The list is empty when the anchor is not
		/// flagged for cardType or does not beat cardNumber.
		/// </summary>
		public static List<Card> ChooseTwain(PlayerData user, int cardType, int cardNumber)
		{
			CardLogic.Compare(user);
			List<Card> list = new List<Card>();
			Card card = user.playCardList[0];
			List<Card> result;
			if (card.suitType[cardType, 0] == 1 && card.number > cardNumber)
			{
				list.Add(card);
				switch (cardType)
				{
				case SUIC_PATTERNS_TWAIN:
					for (int i = user.cardList.Count - 1; i >= 0; i--)
					{
						Card card2 = user.cardList[i];
						if (card.number == card2.number && card2.type != card.type)
						{
							list.Add(card2);
							break;
						}
					}
					break;
				case SUIC_PATTERNS_THREE:
				{
					int added = 0;
					for (int i = user.cardList.Count - 1; i >= 0; i--)
					{
						Card card3 = user.cardList[i];
						if (card.number == card3.number && card3.type != card.type)
						{
							list.Add(card3);
							added++;
							if (added >= 2)
							{
								break;
							}
						}
					}
					break;
				}
				case SUIC_PATTERNS_BOMB:
				{
					int added = 0;
					for (int i = user.cardList.Count - 1; i >= 0; i--)
					{
						Card card4 = user.cardList[i];
						if (card.number == card4.number && card4.type != card.type)
						{
							list.Add(card4);
							added++;
							if (added >= 3)
							{
								break;
							}
						}
					}
					break;
				}
				}
				result = list;
			}
			else
			{
				result = list;
			}
			return result;
		}
		
		/// <summary>
		/// Builds a straight of at least five cards from user.cardList that holds the hand card
		/// matching the lower played card by type and number and also holds the higher played card.
		/// Example with played 5 and 7 and hand 8,7,6,5,4,3: the walk up gives 5,6,7,8 with length
		/// 4, the walk down adds 4, and 5,6,7,8,4 is returned unsorted. The result is null when
		/// either played card is 12 or no such straight exists.
		/// </summary>
		public static List<Card> ChooseStraight(PlayerData user)
		{
			CardLogic.Compare(user);
			List<Card> list = new List<Card>();
			bool hasSecond = false;
			Card card = (user.playCardList[0].number < user.playCardList[1].number) ? user.playCardList[0] : user.playCardList[1];
			Card card2 = (user.playCardList[0].number < user.playCardList[1].number) ? user.playCardList[1] : user.playCardList[0];
			List<Card> result;
			if (card.number == 12 || card2.number == 12)
			{
				result = null;
			}
			else
			{
				for (int i = user.cardList.Count - 1; i >= 0; i--)
				{
					Card card3 = user.cardList[i];
					if (card3.type == card.type && card.number == card3.number && card3.number != 12)
					{
						if (card3.suitType[SUIC_PATTERNS_STRAIGHT, 0] == 1)
						{
							list.Add(card3);
							Card card4 = card3;
							int length = 1;
							for (int j = i - 1; j >= 0; j--)
							{
								Card card5 = user.cardList[j];
								int diff = card5.number - card4.number;
								if (diff == 1 && card5.number != 12)
								{
									length++;
									card4 = card5;
									// When the walk reaches the higher card's number, the played
									// card itself is added instead of a hand card of that number.
									if (card5.number == card2.number)
									{
										hasSecond = true;
										list.Add(card2);
										if (length >= 5)
										{
											result = list;
											return result;
										}
									}
									else
									{
										list.Add(card5);
										if (hasSecond && length >= 5)
										{
											result = list;
											return result;
										}
									}
								}
								else
								{
									if (diff != 0)
									{
										break;
									}
								}
							}
							// The run extends below the lower card only when it already holds the
							// higher card but is still shorter than five.
							if (length < 5 && hasSecond)
							{
								card4 = card3;
								for (int k = i + 1; k < user.cardList.Count; k++)
								{
									Card card6 = user.cardList[k];
									int diff = card4.number - card6.number;
									if (diff == 1 && card6.number != 12)
									{
										length++;
										list.Add(card6);
										card4 = card6;
										if (length >= 5)
										{
											result = list;
											return result;
										}
									}
									else
									{
										if (diff != 0)
										{
											break;
										}
									}
								}
							}
						}
						// Only the first hand card matching the lower played card is tried.
						break;
					}
				}
				result = null;
			}
			return result;
		}
		
		/// <summary>
		/// A play of one card is a single, and that card's number becomes the play's number.
		/// </summary>
		public static bool isSola(PlayerData user)
		{
			List<Card> list = user.playCardList;
			bool result;
			if (list.Count > 1)
			{
				result = false;
			}
			else
			{
				Card card = list[0];
				user.myPlayCardNumber = card.number;
				result = true;
			}
			return result;
		}
		
		/// <summary>
		/// Two cards with equal numbers make a pair, and that number becomes the play's number.
		/// </summary>
		public static bool isTwain(PlayerData user)
		{
			List<Card> list = user.playCardList;
			bool result;
			if (list.Count != 2)
			{
				result = false;
			}
			else
			{
				Card card = list[0];
				Card card2 = list[1];
				if (card.number != card2.number)
				{
					result = false;
				}
				else
				{
					Card card3 = list[0];
					user.myPlayCardNumber = card3.number;
					result = true;
				}
			}
			return result;
		}
		
		public static bool isTwainType(List<Card> cardlist)
		{
			bool result;
			if (cardlist.Count != 2)
			{
				result = false;
			}
			else
			{
				Card card = cardlist[0];
				Card card2 = cardlist[1];
				if (card.number != card2.number)
				{
					result = false;
				}
				else
				{
					result = true;
				}
			}
			return result;
		}
		
		/// <summary>
		/// Needs an even count of at least four in high-to-low order. Even indices test that a pair
		/// matches, and odd indices test that the next pair is exactly one lower. For example,
		/// 8,8,7,7,6,6 records number 8 and count 3.
		/// </summary>
		public static bool isJoinTwain(PlayerData user)
		{
			List<Card> list = user.playCardList;
			bool result;
			if (list.Count >= 4 && list.Count % 2 == 0)
			{
				for (int i = 0; i < list.Count; i++)
				{
					if (i % 2 == 0)
					{
						Card card = list[i];
						Card card2 = list[i + 1];
						if (card2.number != card.number)
						{
							result = false;
							return result;
						}
					}
					else
					{
						if (i < list.Count - 1)
						{
							Card card3 = list[i];
							Card card4 = list[i + 1];
							if (card3.number - card4.number != 1)
							{
								result = false;
								return result;
							}
						}
					}
				}
				Card card5 = list[0];
				user.myPlayCardNumber = card5.number;
				user.myPlayCardCount = list.Count / 2;
				result = true;
			}
			else
			{
				result = false;
			}
			return result;
		}
		
		public static bool isJoinTwainType(List<Card> cardlist)
		{
			bool result;
			if (cardlist.Count >= 4 && cardlist.Count % 2 == 0)
			{
				for (int i = 0; i < cardlist.Count; i++)
				{
					if (i % 2 == 0)
					{
						Card card = cardlist[i];
						Card card2 = cardlist[i + 1];
						if (card2.number != card.number)
						{
							result = false;
							return result;
						}
					}
					else
					{
						if (i < cardlist.Count - 1)
						{
							Card card3 = cardlist[i];
							Card card4 = cardlist[i + 1];
							if (card3.number - card4.number != 1)
							{
								result = false;
								return result;
							}
						}
					}
				}
				result = true;
			}
			else
			{
				result = false;
			}
			return result;
		}
		
		/// <summary>
		/// Four cards with equal numbers make a bomb. The count stays at the 1 set by PlayCardType.
		/// </summary>
		public static bool isBomb(PlayerData user)
		{
			List<Card> list = user.playCardList;
			bool result;
			if (list.Count == 4)
			{
				Card card = list[0];
				foreach (Card current in list)
				{
					if (card.number != current.number)
					{
						result = false;
						return result;
					}
				}
				user.myPlayCardNumber = card.number;
				result = true;
			}
			else
			{
				result = false;
			}
			return result;
		}
		
		public static bool isBombType(List<Card> cardlist)
		{
			bool result;
			if (cardlist.Count == 4)
			{
				Card card = cardlist[0];
				foreach (Card current in cardlist)
				{
					if (card.number != current.number)
					{
						result = false;
						return result;
					}
				}
				result = true;
			}
			else
			{
				result = false;
			}
			return result;
		}
		
		/// <summary>
		/// In high-to-low order each step must be exactly 1, so duplicates fail, and none of the
		/// upper cards may be 12. For example, 9,8,7,6,5 records number 9 and count 5.
		/// </summary>
		public static bool isStraight(PlayerData user)
		{
			List<Card> list = user.playCardList;
			bool result;
			if (list.Count >= 5)
			{
				for (int i = 0; i < list.Count - 1; i++)
				{
					Card card = list[i];
					Card card2 = list[i + 1];
					if (card.number - card2.number != 1 || card.number == 12)
					{
						result = false;
						return result;
					}
				}
				Card card3 = list[0];
				user.myPlayCardNumber = card3.number;
				user.myPlayCardCount = list.Count;
				result = true;
			}
			else
			{
				result = false;
			}
			return result;
		}
		
		public static bool isStraightType(List<Card> cardlist)
		{
			bool result;
			if (cardlist.Count >= 5)
			{
				for (int i = 0; i < cardlist.Count - 1; i++)
				{
					Card card = cardlist[i];
					Card card2 = cardlist[i + 1];
					if (card.number - card2.number != 1 || card.number == 12)
					{
						result = false;
						return result;
					}
				}
				result = true;
			}
			else
			{
				result = false;
			}
			return result;
		}
		
		/// <summary>
		/// When the hand holds more than four cards the play must be exactly five, a triple with
		/// two kickers. Otherwise three or more cards will do, so a four-card hand can play all
		/// four. The kickers are not checked.
		/// </summary>
		public static bool isThree(PlayerData user)
		{
			List<Card> list = user.playCardList;
			int count = user.cardList.Count;
			bool countFits;
			if (count > 4)
			{
				countFits = list.Count == 5;
			}
			else
			{
				countFits = list.Count >= 3;
			}
			if (countFits)
			{
				int equalRun = 0;
				// equalRun counts adjacent equal pairs of cards, so reaching 2 means three equal
				// cards in a row.
				for (int i = 0; i < list.Count - 1; i++)
				{
					Card card = list[i];
					Card card2 = list[i + 1];
					if (card.number == card2.number)
					{
						equalRun++;
						if (equalRun == 2)
						{
							user.myPlayCardNumber = card.number;
							return true;
						}
					}
					else
					{
						equalRun = 0;
					}
				}
			}
			return false;
		}
		
		public static bool isThreeType(List<Card> cardlist)
		{
			if (cardlist.Count <= 5 && cardlist.Count >= 3)
			{
				int equalRun = 0;
				for (int i = 0; i < cardlist.Count - 1; i++)
				{
					Card card = cardlist[i];
					Card card2 = cardlist[i + 1];
					if (card.number == card2.number)
					{
						equalRun++;
						if (equalRun == 2)
						{
							return true;
						}
					}
					else
					{
						equalRun = 0;
					}
				}
			}
			return false;
		}
		
		/// <summary>
		/// True when five cards hold two cards whose number differs from number and which share a
		/// number with each other. For example, 6,6,6,9,9 with number 6 is true, and 6,6,6,9,4 is
		/// false.
		/// </summary>
		public static bool isThreeTwain(List<Card> cardlist, int number)
		{
			if (cardlist.Count == 5)
			{
				int kickerNumber = -1;
				for (int i = 0; i < cardlist.Count; i++)
				{
					Card card = cardlist[i];
					if (card.number != number)
					{
						if (kickerNumber == -1)
						{
							kickerNumber = card.number;
						}
						else
						{
							if (kickerNumber == card.number)
							{
								return true;
							}
						}
					}
				}
			}
			return false;
		}
		
		/// <summary>
		/// Collects the triples, then finds the longest run of consecutive ones. num counts steps,
		/// so num+1 triples; top is the top triple of the longest run, run-1 steps above card3.
		/// Valid when the play has exactly (num+1)*5 cards, or when it is the player's entire hand
		/// and that hand is smaller.
		/// </summary>
		public static bool isJoinThree(PlayerData user)
		{
			List<Card> list = user.playCardList;
			int count = user.cardList.Count;
			bool result;
			if (list.Count >= 6)
			{
				int num = 0;
				List<CardList> triples = new List<CardList>();
				for (int i = 0; i < list.Count - 1; i++)
				{
					Card card = list[i];
					Card card2 = list[i + 1];
					if (card.number == card2.number)
					{
						num++;
						// At num == 2 the triple is list[i-1] to list[i+1]. Resetting num means a
						// fourth equal card cannot start an overlapping triple.
						if (num == 2)
						{
							List<Card> triple = new List<Card>();
							Card item = list[i - 1];
							triple.Add(item);
							triple.Add(card);
							triple.Add(card2);
							CardList cardList = new CardList();
							cardList.cardList = triple;
							triples.Add(cardList);
							num = 0;
						}
					}
					else
					{
						num = 0;
					}
				}
				if (triples.Count < 2)
				{
					result = false;
					return result;
				}
				num = 0;
				int run = 0;
				int top = 0;
				for (int j = 0; j < triples.Count - 1; j++)
				{
					CardList cardList2 = triples[j];
					Card card3 = cardList2.cardList[0];
					CardList cardList3 = triples[j + 1];
					Card card4 = cardList3.cardList[0];
					int diff = card3.number - card4.number;
					if (diff != 1)
					{
						run = 0;
					}
					else
					{
						run++;
						if (run > num)
						{
							num = run;
							// Example with 9,9,9,8,8,8,4,3: the triples are 9 and 8, so at j=0 run
							// is 1 and top is 9. After num++ the chain has 2 triples, and 8 cards
							// pass only when they are the whole hand and the hand holds fewer than
							// 10.
							top = card3.number + run - 1;
						}
					}
				}
				if (num == 0)
				{
					result = false;
					return result;
				}
				num++;
				if (count < num * 5 && list.Count == count)
				{
					user.myPlayCardNumber = top;
					user.myPlayCardCount = num;
					result = true;
					return result;
				}
				if (list.Count == num * 5)
				{
					user.myPlayCardNumber = top;
					user.myPlayCardCount = num;
					result = true;
					return result;
				}
			}
			result = false;
			return result;
		}
		
		/// <summary>
		/// Accepts any count from 6 up to (num+1)*5. For example, two consecutive triples accept 6
		/// to 10 cards. No top number or length is recorded.
		/// </summary>
		public static bool isJoinThreeType(List<Card> cardlist)
		{
			bool result;
			if (cardlist.Count >= 6)
			{
				int num = 0;
				List<CardList> triples = new List<CardList>();
				for (int i = 0; i < cardlist.Count - 1; i++)
				{
					Card card = cardlist[i];
					Card card2 = cardlist[i + 1];
					if (card.number == card2.number)
					{
						num++;
						if (num == 2)
						{
							List<Card> triple = new List<Card>();
							Card item = cardlist[i - 1];
							triple.Add(item);
							triple.Add(card);
							triple.Add(card2);
							CardList cardList = new CardList();
							cardList.cardList = triple;
							triples.Add(cardList);
							num = 0;
						}
					}
					else
					{
						num = 0;
					}
				}
				if (triples.Count < 2)
				{
					result = false;
					return result;
				}
				num = 0;
				int run = 0;
				for (int j = 0; j < triples.Count - 1; j++)
				{
					CardList cardList2 = triples[j];
					Card card3 = cardList2.cardList[0];
					CardList cardList3 = triples[j + 1];
					Card card4 = cardList3.cardList[0];
					int diff = card3.number - card4.number;
					if (diff != 1)
					{
						run = 0;
					}
					else
					{
						run++;
						if (run > num)
						{
							num = run;
						}
					}
				}
				if (num == 0)
				{
					result = false;
					return result;
				}
				if (cardlist.Count <= (num + 1) * 5)
				{
					result = true;
					return result;
				}
			}
			result = false;
			return result;
		}
		
		/// <summary>
		/// Sorts in place from high to low. Each position i takes, by swaps, the highest number
		/// among the cards after it. For example, 3,7,5 becomes 7,3,5 and then 7,5,3. Cards with
		/// equal numbers may change order.
		/// </summary>
		public static void cardListSort(List<Card> cardlist)
		{
			for (int i = 0; i < cardlist.Count - 1; i++)
			{
				Card card = cardlist[i];
				for (int j = i + 1; j < cardlist.Count; j++)
				{
					Card card2 = cardlist[j];
					if (card2.number > card.number)
					{
						Card card3 = card;
						card = card2;
						cardlist[i] = card;
						card2 = card3;
						cardlist[j] = card3;
					}
				}
			}
		}
	}
}
