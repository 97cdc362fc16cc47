/*
 * Splits a hand of cards into playable groups (singles, pairs, straights, runs of pairs, threes,
 * runs of threes and fours of a kind) and picks a split with few groups. Prompt and groupCards tag
 * each card by writing flags into its suitType array, and the grouping passes read those flags
 * from lists sorted high to low. groupCardType drives the search. AloneCardType removes fixed
 * groups and leaves the rest in the static handCardList, and DrawCardType lists threes, pairs and
 * singles that could be pulled out of that rest. Each choice is regrouped with groupCards and
 * scored by handCardWeightz, and the winning group count is kept in the static hands.
 */
using System.Collections.Generic;
using UnityEngine;

namespace com.spring.paodekuai.card
{
    /**
     * 扑克牌出牌算法
     */
    public class PlayCardAis
    {
        /// <summary>
        /// The values 0 to 6 below serve two purposes: they are the first index into Card.suitType,
        /// where [k,0] is 1 when the card belongs to pattern k and [k,1] holds that pattern's run
        /// length, and they are the CardList.cardValue codes. The methods use the literal numbers.
        /// </summary>
        public const int SUIC_PATTERNS_NO = -1;//未知

        /** 扑克牌类型 **/
        public const int SUIC_PATTERNS_SOLA = 0;//散牌
        public const int SUIC_PATTERNS_TWAIN = 1;//对子
        public const int SUIC_PATTERNS_STRAIGHT = 2;//顺子
        public const int SUIC_PATTERNS_JOINTWAIN = 3;//连对
        public const int SUIC_PATTERNS_THREE = 4;//三张
        public const int SUIC_PATTERNS_JOINTHREE = 5;//三顺
        public const int SUIC_PATTERNS_BOMB = 6;//炸弹

        /// <summary>
        /// Group count of the split chosen by the last groupCardType call, after handCardWeightz's
        /// reductions; it is reset to 0 on each call and stays 0 for an empty hand.
        /// </summary>
        public static int hands = 0;

        /// <summary>
        /// Cards left by the last AloneCardType call, namely those still tagged as straight or
        /// run-of-pairs members. It is static, so each call overwrites it, and groupCardType reads
        /// it straight afterwards.
        /// </summary>
        public static List<Card> handCardList;

        /**
         * 扑克排序
         */
        public static void cardListSort(List<Card> cardlist)
        {
            // Exchange sort into descending number: each position i is compared with every later j
            // and swapped whenever the later card is higher. Index 0 ends with the highest number,
            // equal numbers are never swapped, and the cost is O(n²).
            for (int i = 0; i < cardlist.Count - 1; i++)
            {
                Card cardi = cardlist[i];
                for (int j = (i + 1); j < cardlist.Count; j++)
                {
                    Card cardj = cardlist[j];
                    if (cardj.number > cardi.number)
                    {
                        // A swap builds two new Card objects with copied type and number, but the
                        // suitType array reference is shared with the original. Flags written
                        // later therefore still reach the caller's cards, while the list holds
                        // different objects, so callers must match cards by value, not by
                        // reference.
                        Card newcardi = new Card(1);
                        newcardi.type = cardj.type;
                        newcardi.number = cardj.number;
                        newcardi.suitType = cardj.suitType;

                        Card newcardj = new Card(1);
                        newcardj.type = cardi.type;
                        newcardj.number = cardi.number;
                        newcardj.suitType = cardi.suitType;

                        cardi = newcardi;
                        // Insert followed by RemoveAt(i + 1) replaces the entry at i in place and
                        // keeps the count unchanged.
                        cardlist.Insert(i, newcardi);
                        cardlist.RemoveAt(i + 1);

                        cardj = newcardj;
                        cardlist.Insert(j, newcardj);
                        cardlist.RemoveAt(j + 1);
                    }
                }
            }
        }

        /// <summary>
        /// Takes out the groups that are played as they stand: a leading 12, fours, runs of threes,
        /// and any threes, pairs and singles not tagged as part of a straight or run of pairs.
        /// Every other card is left in handCardList for groupCardType's search. It works on a copy,
        /// so the caller's list keeps its cards; an empty list throws at templist[0].
        /// </summary>
        public static List<CardList> AloneCardType(List<Card> cardlist)
        {
            List<CardList> clist = new List<CardList>();
            List<Card> templist = new List<Card>(cardlist.ToArray());
            //牌组排序
            cardListSort(templist);
            //单牌2先处理
            if (templist[0].number == 12)
            {
                // Only the first card is checked, so just one 12 is split out here; any further
                // 12s go through the passes below.
                CardList temp = new CardList();
                Card card = templist[0];
                temp.cardList.Add(card);
                temp.cardValue = 0;//散牌
                temp.cardNumber = card.number;
                clist.Add(temp);
                templist.Remove(card);
            }

            //最先处理炸弹
            Prompt(templist);
            // Scanning from the low end, a card carrying the four-of-a-kind flag is the last of
            // its four, so its partners sit at i-1 to i-3.
            for (int i = templist.Count - 1; i >= 0; i--)
            {
                Card card = templist[i];
                if (i >= 3 && card.suitType[6, 0] == 1)
                {
                    Card card2 = templist[i - 1];
                    Card card3 = templist[i - 2];
                    Card card4 = templist[i - 3];

                    CardList temp = new CardList();
                    temp.cardList.Add(card);
                    temp.cardList.Add(card2);
                    temp.cardList.Add(card3);
                    temp.cardList.Add(card4);

                    temp.cardValue = 6;
                    temp.cardNumber = card.number;

                    clist.Add(temp);
                    templist.Remove(card);
                    templist.Remove(card2);
                    templist.Remove(card3);
                    templist.Remove(card4);

                    // Together with the loop's own decrement this moves to i-4, just below the
                    // removed cards; removals above a slot never shift lower indexes.
                    i -= 3;
                }
            }

            // Flags describe neighbours in the list, so after removals they are rebuilt before
            // each further pass.
            Prompt(templist);
            //三个手牌处理
            for (int i = templist.Count - 1; i >= 0; i--)
            {
                Card card = templist[i];
                if (card.suitType[5, 0] == 1)
                {
                    CardList temp = new CardList();
                    temp.cardList.Add(card);
                    templist.Remove(card);
                    // suitType[5,1] counts the distinct numbers in the run, so 2 numbers give 6
                    // cards. The inner loop takes num-1 further cards below i, so skipping num-1
                    // more lands on the card just below them.
                    int num = card.suitType[5, 1] * 3;
                    for (int j = i - 1; j > i - num; j--)
                    {
                        Card card2 = templist[j];
                        temp.cardList.Add(card2);
                        templist.Remove(card2);
                    }
                    i -= num - 1;

                    temp.cardValue = 5;
                    temp.cardNumber = card.number;
                    clist.Add(temp);
                }
            }

            Prompt(templist);
            // Threes are grouped only if they are not also tagged as part of a straight or run of
            // pairs; tagged ones stay for the later search.
            for (int i = templist.Count - 1; i >= 0; i--)
            {
                Card card = templist[i];
                if (card.suitType[4, 0] == 1
                    && card.suitType[3, 0] == 0
                    && card.suitType[2, 0] == 0)
                {
                    Card card2 = templist[i - 1];
                    Card card3 = templist[i - 2];

                    CardList temp = new CardList();
                    temp.cardList.Add(card);
                    temp.cardList.Add(card2);
                    temp.cardList.Add(card3);
                    temp.cardValue = 4;
                    temp.cardNumber = card.number;
                    clist.Add(temp);
                    templist.Remove(card);
                    templist.Remove(card2);
                    templist.Remove(card3);
                    i -= 2;
                }
            }

            Prompt(templist);
            // Pairs outside straights and runs of pairs; Prompt tags a pair on the card at i and
            // the one at i-1, so the partner is the next card up.
            for (int i = templist.Count - 1; i >= 0; i--)
            {
                Card card = templist[i];
                if (card.suitType[1, 0] == 1
                    && card.suitType[3, 0] == 0
                    && card.suitType[2, 0] == 0)
                {
                    Card card2 = templist[i - 1];
                    CardList temp = new CardList();
                    temp.cardList.Add(card);
                    temp.cardList.Add(card2);
                    temp.cardValue = 1;
                    temp.cardNumber = card.number;
                    clist.Add(temp);
                    templist.Remove(card);
                    templist.Remove(card2);
                    i--;
                }
            }

            Prompt(templist);
            // Every remaining card without a straight or run-of-pairs tag becomes a single (value
            // 0), so the cards left afterwards are exactly the tagged ones.
            for (int i = templist.Count - 1; i >= 0; i--)
            {
                Card card = templist[i];
                if (card.suitType[3, 0] == 0
                    && card.suitType[2, 0] == 0)
                {
                    CardList temp = new CardList();
                    temp.cardList.Add(card);
                    temp.cardNumber = card.number;
                    temp.cardValue = 0;//散牌
                    clist.Add(temp);
                    templist.Remove(card);
                }
            }
            // handCardList receives the sorted copies, not the caller's objects.
            handCardList = templist;
            return clist;
        }

        /// <summary>
        /// Breaks a list into every three, then every pair, then one single per remaining card.
        /// These are the candidate groups that groupCardType tries removing from the straight and
        /// run-of-pairs cards. Unlike AloneCardType, it ignores straight and run tags.
        /// </summary>
        public static List<CardList> DrawCardType(List<Card> cardlist)
        {
            List<CardList> clist = new List<CardList>();
            List<Card> templist = new List<Card>(cardlist.ToArray());
            //牌组排序
            cardListSort(templist);
            // Prompt runs only once here, so the pair pass reads flags that were set before the
            // threes were removed.
            Prompt(templist);
            //三个手牌处理
            for (int i = templist.Count - 1; i >= 0; i--)
            {
                Card card = templist[i];
                if (card.suitType[4, 0] == 1)
                {
                    Card card2 = templist[i - 1];
                    Card card3 = templist[i - 2];
                    CardList temp = new CardList();
                    temp.cardList.Add(card);
                    temp.cardList.Add(card2);
                    temp.cardList.Add(card3);
                    temp.cardValue = 4;
                    temp.cardNumber = card.number;
                    clist.Add(temp);
                    templist.Remove(card);
                    templist.Remove(card2);
                    templist.Remove(card3);
                    i -= 2;
                }
            }

            for (int i = templist.Count - 1; i >= 0; i--)
            {
                Card card = templist[i];
                if (card.suitType[1, 0] == 1)
                {
                    Card card2 = templist[i - 1];
                    CardList temp = new CardList();
                    temp.cardList.Add(card);
                    temp.cardList.Add(card2);
                    temp.cardValue = 1;
                    temp.cardNumber = card.number;
                    clist.Add(temp);
                    templist.Remove(card);
                    templist.Remove(card2);
                    i--;
                }
            }
            // Whatever survives the two passes becomes single groups, which empties templist.
            for (int i = templist.Count - 1; i >= 0; i--)
            {
                Card card = templist[i];
                CardList temp = new CardList();
                temp.cardList.Add(card);
                temp.cardValue = 0;//散牌
                temp.cardNumber = card.number;
                clist.Add(temp);
                templist.Remove(card);
            }
            return clist;
        }

        /// <summary>
        /// Returns the split of a hand with the fewest groups as scored by handCardWeightz, and
        /// sets hands to that count. The base split regroups all leftover cards. Each DrawCardType
        /// candidate is then tried by removing its cards, regrouping the rest, and adding the
        /// candidate back either as its own group or attached to an adjacent pair or run of pairs.
        /// An empty list returns an empty split with hands at 0.
        /// </summary>
        public static List<CardList> groupCardType(List<Card> cardlist)
        {
            hands = 0;
            List<CardList> templist = new List<CardList>();
            if (cardlist.Count > 0)
            {
                // Order matters: AloneCardType fills handCardList, which the next two calls read.
                List<CardList> aloneCardList = AloneCardType(cardlist);
                List<CardList> drawCardList = DrawCardType(handCardList);
                templist = groupCards(handCardList);
                foreach (CardList obj in aloneCardList)
                {
                    templist.Add(obj);
                }
                int[] p = handCardWeightz(templist);
                foreach (CardList dcard in drawCardList)
                {
                    // Cards are matched by number and type because sorting replaced the objects,
                    // so a reference match could miss; only the first match for each candidate
                    // card is removed.
                    List<Card> newlist = new List<Card>(handCardList.ToArray());
                    foreach (Card dc in dcard.cardList)
                    {
                        foreach (Card hc in newlist)
                        {
                            if (dc.number == hc.number
                                && dc.type == hc.type)
                            {
                                newlist.Remove(hc);
                                break;
                            }
                        }
                    }

                    List<CardList> newGropList = groupCards(newlist);
                    bool isAdd = true;
                    // A candidate pair may extend a neighbouring run of pairs at either end, or
                    // join a pair one number away to form a two-pair run; in either case it is not
                    // added as a group of its own.
                    if (dcard.cardValue == 1)
                    {
                        foreach (CardList obj in newGropList)
                        {
                            if (obj.cardValue == 3)
                            {
                                Card card0 = dcard.cardList[0];
                                Card card1 = obj.cardList[0];
                                Card card2 = obj.cardList[obj.cardList.Count - 1];
                                Card card3 = dcard.cardList[1];
                                // Runs are sorted high to low, so a pair one above the run's top
                                // card goes in front: 9,9 goes before an 8,8,7,7 run, while 6,6
                                // would go at the end.
                                if (card0.number - card1.number == 1)
                                {
                                    obj.cardList.Insert(0, card0);
                                    obj.cardList.Insert(0, card3);
                                    isAdd = false;
                                    break;
                                }
                                else if (card2.number - card0.number == 1)
                                {
                                    obj.cardList.Add(card0);
                                    obj.cardList.Add(card3);
                                    isAdd = false;
                                    break;
                                }
                            }
                            else if (obj.cardValue == 1)
                            {
                                // When two pairs join, the higher pair goes first and the group
                                // becomes a run of pairs (value 3) numbered by its first card; for
                                // example, candidate 6,6 with pair 5,5 gives 6,6,5,5 numbered 6.
                                Card card0 = dcard.cardList[0];
                                Card card1 = obj.cardList[0];
                                Card card3 = dcard.cardList[1];
                                if (card0.number - card1.number == 1)
                                {
                                    obj.cardList.Insert(0, card0);
                                    obj.cardList.Insert(0, card3);
                                    obj.cardValue = 3;
                                    obj.cardNumber = obj.cardList[0].number;
                                    isAdd = false;
                                    break;
                                }
                                else if (card1.number - card0.number == 1)
                                {
                                    obj.cardList.Add(card0);
                                    obj.cardList.Add(card3);
                                    obj.cardValue = 3;
                                    obj.cardNumber = obj.cardList[0].number;
                                    isAdd = false;
                                    break;
                                }
                            }
                        }
                    }
                    if (isAdd)
                    {
                        newGropList.Add(dcard);
                    }

                    foreach (CardList obj in aloneCardList)
                    {
                        newGropList.Add(obj);
                    }
                    int[] v = handCardWeightz(newGropList);

                    // Fewer groups wins, and on a tie the higher bonus wins; p = {5,3} against v =
                    // {4,1} switches to v, and {4,3} against {4,5} also switches.
                    if (p[0] > v[0] || (p[0] == v[0] && p[1] < v[1]))
                    {
                        templist = newGropList;
                        p = v;
                    }
                }
                // hands takes the first weight element of the kept split, which is its reduced
                // group count.
                hands = p[0];
            }
            return templist;
        }

        /// <summary>
        /// Scores a split as {groups, bonus}. The count starts at the number of groups, and the
        /// bonus rewards pairs, threes, longer straights and longer runs. Each three, and each
        /// three inside a run of threes, then lets singles or a pair be dropped from the count: two
        /// singles or one pair per three.
        /// </summary>
        public static int[] handCardWeightz(List<CardList> drawCardList)
        {
            int[] p = new int[2] { 0, 0 };
            p[0] = drawCardList.Count;
            int bombNum = 0;
            foreach (CardList cl in drawCardList)
            {
                switch (cl.cardValue)
                {
                    case 0:
                        break;
                    case 1:
                        p[1]++;
                        break;
                    // A three (value 4) scores 5 and counts as one carrier in bombNum.
                    case 4:
                        p[1] = p[1] + 5;
                        bombNum++;
                        break;
                    case 3:
                        // A run of pairs scores 3 for two pairs plus 3 per extra pair, so 6 cards
                        // (three pairs) give 6.
                        p[1] = p[1] + (3 + ((cl.cardList.Count / 2 - 2) * 3));
                        break;
                    case 2:
                        // A straight scores 4 for five cards plus 2 per extra card, so 7 cards
                        // give 8.
                        p[1] = p[1] + (4 + ((cl.cardList.Count - 5) * 2));
                        break;
                    case 5:
                        // A run of threes scores 3 for two threes plus 3 per extra three and adds
                        // one carrier per three; 9 cards give jn = 3, a bonus of 6 and three
                        // carriers.
                        int jn = cl.cardList.Count / 3;
                        p[1] = p[1] + (3 + ((jn - 2) * 3));
                        bombNum += jn;
                        break;
                    // Fours (value 6) and singles add only to the group count.
                    default:
                        break;
                }
            }
            // Each single met while a carrier remains is dropped from the count, and every second
            // one uses up a carrier. For example, one three, two singles and a pair start at
            // {4,6}; both singles drop and use up the carrier, so the pair stays and the result is
            // {2,6}.
            int soloC = 0;
            foreach (CardList cl in drawCardList)
            {
                if (cl.cardValue == 0 && bombNum > 0)
                {
                    soloC++;
                    p[0]--;
                    if (soloC >= 2)
                    {
                        soloC = 0;
                        bombNum--;
                    }
                }
            }
            // An odd last single still uses up a whole carrier, so that carrier cannot also take a
            // pair.
            if (soloC == 1)
            {
                bombNum--;
            }
            // Each carrier still left lets one pair drop from the count.
            foreach (CardList cl in drawCardList)
            {
                if (cl.cardValue == 1 && bombNum > 0)
                {
                    bombNum--;
                    p[0]--;
                }
            }
            return p;
        }

        /// <summary>
        /// Regroups a list into straights, runs of pairs, pairs, threes and singles, working on a
        /// sorted copy. Straights are found first and then extended and merged; cards outside every
        /// straight become pairs, threes and singles. An unpaired 12 outside a straight appears in
        /// no group.
        /// </summary>
        public static List<CardList> groupCards(List<Card> cardlist)
        {
            List<Card> templist = new List<Card>(cardlist.ToArray());
            //牌组排序
            cardListSort(templist);
            for (int index = templist.Count - 1; index >= 0; index--)
            {
                Card card = templist[index];
                // Clears every pattern flag except row 0. Because the sorted copies share suitType
                // arrays with the input cards, this also rewrites the flags on the caller's cards.
                card.suitType[0, 0] = 1;
                card.suitType[0, 1] = 0;
                for (int i = 1; i < card.suitType.GetLength(0); i++)
                {
                    card.suitType[i, 0] = 0;
                    card.suitType[i, 1] = 0;
                }
            }

            List<CardList> endCardLists = new List<CardList>();
            //顺子检测
            for (int index = templist.Count - 1; index >= 0; index--)
            {
                Card card = templist[index];
                // Starting from the lowest untaken card, walks up the list collecting one card per
                // next-higher number, skipping duplicates and cards already in a straight, and
                // stops at the first gap. A straight is created as soon as five cards are
                // collected, so each new straight has exactly five cards; longer ones come from
                // the later passes. Straight cards stay in templist, marked by flag 2.
                if (index >= 4 && card.suitType[2, 0] == 0)
                {
                    Card tempcard = card;

                    List<Card> slist = new List<Card>();
                    slist.Add(card);
                    for (int j = index - 1; j >= 0; j--)
                    {
                        Card card2 = templist[j];
                        if (card2.suitType[2, 0] == 0)
                        {
                            // tempcard moves on even for a duplicate, so the next step compares
                            // against the same number again.
                            int diff = card2.number - tempcard.number;
                            tempcard = card2;
                            if (diff == 1)
                            {
                                slist.Add(card2);
                                // Example: for sorted 9,8,7,7,6,5, starting at the 5 collects
                                // 5,6,7,8,9 and skips the second 7, which stays free.
                                if (slist.Count >= 5)
                                {
                                    CardList cl = new CardList();
                                    cl.cardList = slist;
                                    foreach (Card c in cl.cardList)
                                    {
                                        c.suitType[2, 0] = 1;
                                        c.suitType[2, 1] = cl.cardList.Count;
                                    }
                                    cl.cardValue = 2;
                                    cardListSort(cl.cardList);
                                    endCardLists.Add(cl);
                                    break;
                                }
                                continue;
                            }
                            else
                            {
                                if (diff == 0)
                                    continue;
                                break;
                            }

                        }
                    }
                }
            }

            // Each free card one above a straight's top or one below its bottom is added to that
            // straight and removed from templist; in the example above, a free 10 or 4 would join,
            // while the spare 7 stays.
            for (int i = templist.Count - 1; i >= 0; i--)
            {
                Card card = templist[i];
                if (card.suitType[2, 0] == 0)
                {
                    foreach (CardList cl in endCardLists)
                    {
                        if (cl.cardValue == 2)
                        {
                            Card c0 = cl.cardList[0];
                            Card c1 = cl.cardList[cl.cardList.Count - 1];
                            if (card.number - c0.number == 1)
                            {
                                card.suitType[2, 0] = 1;
                                cl.cardList.Insert(0, card);
                                templist.Remove(card);
                                break;
                            }
                            else if (c1.number - card.number == 1)
                            {
                                card.suitType[2, 0] = 1;
                                cl.cardList.Add(card);
                                templist.Remove(card);
                                break;
                            }
                        }
                    }
                }
            }

            // Joins two straights that touch end to end, such as 2..6 and 7..11, into one longer
            // straight and re-sorts it.
            for (int i = 0; i < endCardLists.Count - 1; i++)
            {
                CardList cl1 = endCardLists[i];
                if (cl1.cardValue == 2)
                {
                    for (int j = i + 1; j < endCardLists.Count; j++)
                    {
                        CardList cl2 = endCardLists[j];
                        if (cl2.cardValue == 2)
                        {
                            int val = cl2.cardList[cl2.cardList.Count - 1].number - cl1.cardList[0].number;
                            int val2 = cl1.cardList[cl1.cardList.Count - 1].number - cl2.cardList[0].number;
                            if ((val == 1) || (val2 == 1))
                            {
                                foreach (Card card in cl2.cardList)
                                {
                                    cl1.cardList.Add(card);
                                }
                                foreach (Card card in cl1.cardList)
                                {
                                    card.suitType[2, 0] = 1;
                                }
                                cardListSort(cl1.cardList);
                                cl1.cardValue = 2;
                                endCardLists.Remove(cl2);
                                break;
                            }
                        }
                    }
                }
            }

            // Joins two straights that share one end number: the shared card is taken out of the
            // second straight and its straight flag cleared, so 3..7 and 7..11 become 3..11 with
            // one 7 spare.
            for (int i = 0; i < endCardLists.Count - 1; i++)
            {
                CardList cl1 = endCardLists[i];
                if (cl1.cardValue == 2)
                {
                    for (int j = i + 1; j < endCardLists.Count; j++)
                    {
                        CardList cl2 = endCardLists[j];
                        if (cl2.cardValue == 2)
                        {
                            Card cd = null;
                            if (cl2.cardList[cl2.cardList.Count - 1].number == cl1.cardList[0].number)
                            {
                                cd = cl2.cardList[cl2.cardList.Count - 1];
                            }
                            else if (cl1.cardList[cl1.cardList.Count - 1].number == cl2.cardList[0].number)
                            {
                                cd = cl2.cardList[0];
                            }
                            if (cd != null)
                            {
                                cl2.cardList.Remove(cd);
                                cd.suitType[2, 0] = 0;
                                foreach (Card card in cl2.cardList)
                                {
                                    cl1.cardList.Add(card);
                                }
                                foreach (Card card in cl1.cardList)
                                {
                                    card.suitType[2, 0] = 1;
                                }
                                cardListSort(cl1.cardList);
                                cl1.cardValue = 2;
                                endCardLists.Remove(cl2);
                                break;
                            }
                        }
                    }
                }
            }

            // Two straights of equal length with the same top number become one run of pairs
            // (value 3) marked with flag 3; two 5..9 straights give 9,9,8,8 down to 5,5.
            for (int i = 0; i < endCardLists.Count - 1; i++)
            {
                CardList cl1 = endCardLists[i];
                if (cl1.cardValue == 2)
                {
                    for (int j = i + 1; j < endCardLists.Count; j++)
                    {
                        CardList cl2 = endCardLists[j];
                        if (cl2.cardValue == 2 && cl2.cardList.Count == cl1.cardList.Count
                            && cl1.cardList[0].number == cl2.cardList[0].number)
                        {
                            foreach (Card card in cl2.cardList)
                            {
                                cl1.cardList.Add(card);
                            }
                            foreach (Card card in cl1.cardList)
                            {
                                card.suitType[3, 0] = 1;
                            }
                            cardListSort(cl1.cardList);
                            cl1.cardValue = 3;
                            cl1.cardNumber = cl1.cardList[0].number;
                            endCardLists.Remove(cl2);
                            break;
                        }
                    }
                }
            }
            cardListSort(templist);
            for (int i = templist.Count - 1; i >= 0; i--)
            {
                Card card = templist[i];
                // Two neighbouring free cards with the same number become a pair (value 1); pairs
                // are appended from the lowest number up.
                if (card.suitType[2, 0] == 0 && i >= 1)
                {
                    Card card2 = templist[i - 1];
                    if (card.number == card2.number)
                    {
                        CardList temp = new CardList();
                        temp.cardList.Add(card);
                        temp.cardList.Add(card2);
                        temp.cardValue = 1;
                        temp.cardNumber = card.number;
                        templist.Remove(card);
                        templist.Remove(card2);
                        endCardLists.Add(temp);
                        i--;
                    }
                }
            }

            // Scans pair groups from the last, highest one downward and collects earlier pairs
            // that continue the chain one number lower at each step. A chain of two or more pairs
            // becomes one run of pairs, so pairs 5, 6 and 7 give 7,7,6,6,5,5.
            for (int i = endCardLists.Count - 1; i >= 1; i--)
            {
                CardList cl = endCardLists[i];
                if (cl.cardValue == 1)
                {
                    CardList tempcl = cl;
                    List<CardList> clist = new List<CardList>();
                    for (int j = i - 1; j >= 0; j--)
                    {
                        CardList cl2 = endCardLists[j];
                        if (cl2.cardValue == 1 && ((tempcl.cardList[0].number) - (cl2.cardList[0].number) == 1))
                        {
                            tempcl = cl2;
                            clist.Add(cl2);
                            continue;
                        }
                    }
                    if (clist.Count > 0)
                    {
                        foreach (CardList obj in clist)
                        {
                            foreach (Card card in obj.cardList)
                            {
                                card.suitType[3, 0] = 1;
                                cl.cardList.Add(card);
                            }
                            // Each absorbed group sat below i, so i steps down once per removal
                            // and keeps pointing at cl.
                            i--;
                            endCardLists.Remove(obj);
                        }
                        cardListSort(cl.cardList);
                        cl.cardValue = 3;
                    }
                }
            }

            // A pair whose number still has a free card becomes a three (value 4); for example, a
            // third 8 left after the pair pass joins the 8,8 pair.
            for (int i = endCardLists.Count - 1; i >= 0; i--)
            {
                CardList cl = endCardLists[i];
                if (cl.cardValue == 1)
                {
                    for (int j = templist.Count - 1; j >= 0; j--)
                    {
                        Card card = templist[j];
                        if (card.suitType[2, 0] == 0 && card.number == cl.cardList[0].number)
                        {
                            cl.cardList.Add(card);
                            cl.cardValue = 4; //三张
                            cl.cardNumber = card.number;
                            templist.Remove(card);
                            break;
                        }
                    }
                }
            }

            // Every other free card becomes a single, except those numbered 12, which are left out
            // of the result.
            for (int i = templist.Count - 1; i >= 0; i--)
            {
                Card card = templist[i];
                if (card.number != 12 && card.suitType[2, 0] == 0)
                {
                    CardList temp = new CardList();
                    temp.cardList.Add(card);
                    temp.cardValue = 0;//散牌 
                    temp.cardNumber = card.number;
                    endCardLists.Add(temp);
                    templist.Remove(card);
                }
            }
            return endCardLists;
        }

        /// <summary>
        /// Rebuilds the pattern flags of every card in a list sorted high to low, and returns true
        /// if it found four equal cards. The flags are written in place into each card's suitType,
        /// so they stay on the caller's cards for the grouping passes to read. A four also sets the
        /// three and pair flags, so the same cards are not tagged again as a three or pair at that
        /// step.
        /// </summary>
        public static bool Prompt(List<Card> cardlist)
        {
            bool isBomb = false;
            for (int index = cardlist.Count - 1; index >= 0; index--)
            {
                Card card = cardlist[index];
                card.suitType[0, 0] = 1;
                card.suitType[0, 1] = 0;
                for (int i = 1; i < card.suitType.GetLength(0); i++)
                {
                    card.suitType[i, 0] = 0;
                    card.suitType[i, 1] = 0;
                }
            }

            // Walks from the low end, and each check looks only at the cards just above i, so
            // equal numbers must be adjacent; the sort guarantees this.
            for (int i = cardlist.Count - 1; i >= 0; i--)
            {
                Card card = cardlist[i];
                //炸弹
                if (card.suitType[6, 0] == 0 && i >= 3)
                {
                    Card card2 = cardlist[i - 1];
                    Card card3 = cardlist[i - 2];
                    Card card4 = cardlist[i - 3];
                    if (card.number == card2.number
                        && card2.number == card3.number
                        && card3.number == card4.number)
                    {
                        card.suitType[0, 0] = 1;
                        card.suitType[4, 0] = 1;
                        card.suitType[1, 0] = 1;
                        card.suitType[6, 0] = 1;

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
                        isBomb = true;
                    }
                }
                //三张
                if (card.suitType[4, 0] == 0 && i >= 2)
                {
                    Card card2 = cardlist[i - 1];
                    Card card3 = cardlist[i - 2];
                    if (card.number == card2.number && card2.number == card3.number)
                    {
                        card.suitType[0, 0] = 1;
                        card.suitType[4, 0] = 1;
                        card.suitType[1, 0] = 1;

                        card2.suitType[0, 0] = 1;
                        card2.suitType[4, 0] = 1;
                        card2.suitType[1, 0] = 1;

                        card3.suitType[0, 0] = 1;
                        card3.suitType[4, 0] = 1;
                        card3.suitType[1, 0] = 1;
                    }
                }
                //对子
                if (card.suitType[1, 0] == 0 && i > 0)
                {
                    Card card2 = cardlist[i - 1];
                    if (card.number == card2.number)
                    {
                        card.suitType[0, 0] = 1;
                        card.suitType[1, 0] = 1;

                        card2.suitType[0, 0] = 1;
                        card2.suitType[1, 0] = 1;
                    }
                }
            }

            //顺子检测
            for (int index = cardlist.Count - 1; index >= 0; index--)
            {
                // A straight starts at an untagged card other than 12 with at least four cards
                // above it, and climbs while numbers rise by one or repeat; reaching a 12 ends the
                // climb. num counts rises and nn counts steps, so cards index-nn to index are
                // tagged with [2,1] = num + 1 distinct numbers. Example: 9,8,7,7,6,5 climbed from
                // the 5 gives num 4 and nn 5, so all six cards are tagged with length 5.
                Card card = cardlist[index];
                if (card.suitType[2, 0] == 0 && card.number != 12 && index >= 4)
                {
                    Card tempcard = card;
                    int num = 0;
                    int nn = 0;
                    for (int j = index - 1; j >= 0; j--)
                    {
                        Card card2 = cardlist[j];
                        if (card2.number == 12)
                            break;
                        int diff = card2.number - tempcard.number;
                        tempcard = card2;
                        if (diff == 1)
                        {
                            num++;
                            nn++;
                            continue;
                        }
                        else if (diff == 0)
                        {
                            nn++;
                            continue;
                        }
                        else
                            break;
                    }
                    if (num >= 4)
                    {
                        for (; nn >= 0; nn--)
                        {
                            Card card2 = cardlist[index - nn];
                            card2.suitType[0, 0] = 1;
                            card2.suitType[2, 0] = 1;
                            card2.suitType[2, 1] = (num + 1);
                        }
                    }
                }

                //三顺检测
                if (card.suitType[5, 0] == 0 && card.suitType[4, 0] != 0 && index >= 5)
                {
                    // A run of threes climbs only over cards already flagged as three, and num ≥ 1
                    // means at least two consecutive numbers. Example: 6,6,6,5,5,5 climbed from
                    // the last 5 gives num 1 and nn 5, so all six cards get [5,1] = 2.
                    Card tempcard = card;
                    int num = 0;
                    int nn = 0;
                    for (int j = index - 1; j >= 0; j--)
                    {
                        Card card2 = cardlist[j];
                        int diff = card2.number - tempcard.number;
                        tempcard = card2;
                        if (card2.suitType[4, 0] != 0)
                        {
                            if (diff == 1)
                            {
                                num++;
                                nn++;
                                continue;
                            }
                            else if (diff == 0)
                            {
                                nn++;
                                continue;
                            }
                            else
                                break;
                        }
                        else
                            break;
                    }
                    if (num >= 1)
                    {
                        for (; nn >= 0; nn--)
                        {
                            Card card2 = cardlist[index - nn];
                            card2.suitType[0, 0] = 1;
                            card2.suitType[5, 0] = 1;
                            card2.suitType[5, 1] = (num + 1);
                        }
                    }
                }

                //连对检测
                if (card.suitType[3, 0] == 0 && card.suitType[1, 0] != 0 && index >= 3)
                {
                    // Runs of pairs use the same climb over pair-flagged cards; cards of threes
                    // and fours also carry the pair flag, so they can extend such a run.
                    Card tempcard = card;
                    int num = 0;
                    int nn = 0;
                    for (int j = index - 1; j >= 0; j--)
                    {
                        Card card2 = cardlist[j];
                        int diff = card2.number - tempcard.number;
                        tempcard = card2;
                        if (card2.suitType[1, 0] != 0)
                        {
                            if (diff == 1)
                            {
                                num++;
                                nn++;
                                continue;
                            }
                            else if (diff == 0)
                            {
                                nn++;
                                continue;
                            }
                            else
                                break;
                        }
                        else
                            break;
                    }
                    if (num >= 1)
                    {
                        for (; nn >= 0; nn--)
                        {
                            Card card2 = cardlist[index - nn];
                            card2.suitType[0, 0] = 1;
                            card2.suitType[3, 0] = 1;
                            card2.suitType[3, 1] = (num + 1);
                        }
                    }
                }
            }
            return isBomb;
        }
    }
}
