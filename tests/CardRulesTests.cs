using System.Collections.Generic;
using System.Linq;
using com.spring.paodekuai.card;
using com.spring.paohuzi.domain;
using Xunit;

// The rules the table rests on: a card id's rank and suit, beating the table, hints, and the fewest-hands grouping.
public class CardRulesTests
{
    // A hand of cards by number (0 = "3" ... 12 = "2"), suits taken in turn, sorted high to low and flagged by Prompt.
    static List<Card> Cards(params int[] numbers)
    {
        var list = numbers.Select((n, i) => RulesTests.C(n, i % 4)).ToList();
        CardLogic.cardListSort(list);
        CardLogic.Prompt(list);
        return list;
    }

    static PlayerData User(params int[] numbers) => new PlayerData { cardList = Cards(numbers) };

    [Theory]
    [InlineData(2, 0, 0)]   // ♠3
    [InlineData(0, 0, 11)]  // ♠A
    public void CardIdGivesSuitAndRank(int id, int suit, int number)
    {
        var c = new Card(id);
        Assert.Equal((suit, number), (c.type, c.number));
    }

    [Theory]
    [InlineData(0, 9, 1, new[] { 10, 3 }, true)]            // a higher single
    [InlineData(0, 10, 1, new[] { 10, 3 }, false)]          // an equal one is not higher
    [InlineData(1, 4, 1, new[] { 5, 5, 9 }, true)]          // a higher pair
    [InlineData(1, 5, 1, new[] { 5, 5, 9 }, false)]
    [InlineData(2, 4, 5, new[] { 1, 2, 3, 4, 5, 6 }, true)] // 4..8 beats a straight topped by 7
    [InlineData(2, 4, 6, new[] { 1, 2, 3, 4, 5 }, false)]   // too short
    [InlineData(3, 2, 2, new[] { 3, 3, 4, 4 }, true)]       // pairs of 6, 5 beat pairs of 5, 4
    [InlineData(6, 5, 1, new[] { 6, 6, 6, 6 }, true)]       // a higher bomb
    [InlineData(6, 7, 1, new[] { 6, 6, 6, 6 }, false)]
    public void PressCardTypeFindsAPlayThatBeatsTheTable(int type, int face, int count, int[] hand, bool beats)
    {
        PlayerData user = User(hand);
        Assert.Equal(beats, CardLogic.pressCardType(type, face, count, user.cardList, false, user));
    }

    [Fact]
    public void ABombAnswersAnyOtherTypeOnlyWhenBombsCount()
    {
        PlayerData user = User(0, 1);
        Assert.False(CardLogic.pressCardType(2, 10, 5, user.cardList, true, user));
        user.isBomb = true;
        Assert.True(CardLogic.pressCardType(2, 10, 5, user.cardList, true, user));
        Assert.True(CardLogic.isPressCardCount(3, 3, 4, true, user));
    }

    [Theory]
    [InlineData(1, 1, 2, true)]
    [InlineData(3, 3, 5, false)] // three pairs need six cards
    [InlineData(3, 3, 6, true)]
    [InlineData(5, 2, 5, false)] // two triples need six
    [InlineData(6, 1, 3, false)]
    public void IsPressCardCountNeedsEnoughCards(int type, int count, int held, bool enough)
    {
        Assert.Equal(enough, CardLogic.isPressCardCount(type, count, held, false, User()));
    }

    [Fact]
    public void HintsOfferEachHigherNumberOnceLowestFirstAndBombsLast()
    {
        var hints = CardLogic.chooseCardAi(User(2, 5, 5, 7, 9, 9, 9, 9, 11), 0, 4, 1);
        Assert.Equal(new[] { 5, 7, 11, 9 }, hints.Select(h => h.cardList[0].number));
        Assert.Equal(4, hints.Last().cardList.Count);
    }

    [Fact]
    public void WhenTheNextSeatHasOneCardOnlyTheHighestSingleIsOffered()
    {
        var hints = CardLogic.chooseCardAi(User(2, 5, 7, 11), 0, 4, 1, true);
        Assert.Equal(11, Assert.Single(hints).cardList.Single().number);
    }

    [Fact]
    public void WhenTheNextSeatHasOneCardAndTheHandIsOneBombTheBombIsOffered()
    {
        var hints = CardLogic.chooseCardAi(User(7, 7, 7, 7), 0, 4, 1, true);
        Assert.Equal(4, Assert.Single(hints).cardList.Count);
    }

    [Theory]
    [InlineData(1, 4, new[] { 4, 4, 6, 6, 9, 9 }, new[] { 6, 9 })]        // pairs above the table's, not its equal
    [InlineData(2, 3, new[] { 0, 1, 2, 3, 4, 8 }, new[] { 4 })]          // 3..7 tops a straight topped by 6
    [InlineData(6, 7, new[] { 7, 7, 7, 7, 10, 10, 10, 10 }, new[] { 10 })] // a bomb beats a bomb only by number
    [InlineData(4, 1, new[] { 3, 3, 3, 4, 5, 6, 7, 8, 8, 8, 0, 1 }, new[] { 3, 8 })] // the triple of J also sits in the straight 6..J
    [InlineData(5, 5, new[] { 5, 5, 5, 6, 6, 6, 0, 1, 2, 3 }, new[] { 6 })]           // triples 8, 9 top triples 7, 8
    [InlineData(5, 2, new[] { 3, 3, 3, 4, 4, 4, 5, 5, 5, 0, 1, 2 }, new[] { 5, 5 })] // 6, 7 (with an 8) and 7, 8, not 8 alone
    public void HintsOfTheTableTypeBeatIt(int type, int face, int[] hand, int[] tops)
    {
        var hints = CardLogic.chooseCardAi(User(hand), type, face, type == 2 ? 5 : type == 5 ? 2 : 1);
        Assert.Equal(tops, hints.Select(h => h.cardList.Max(c => c.number)));
        Assert.All(hints, h => Assert.Equal(type, CardLogic.PlayCardTypes(h.cardList.OrderByDescending(c => c.number).ToList())));
    }

    [Theory]
    [InlineData(new[] { 0, 1, 2, 3, 4, 7, 7 }, 2)]           // a straight and a pair
    [InlineData(new[] { 5, 5, 5, 0, 9 }, 1)]                  // a triple carries two singles
    [InlineData(new[] { 0, 1, 2, 3, 4, 5, 5, 6, 6, 10 }, 3)]  // 3..7 straight, pairs 8 and 9 as a run, a single
    [InlineData(new[] { 0, 0, 0, 1, 1, 1, 3, 3, 3, 4, 4, 4 }, 2)] // two runs of triples, 3 and 4, 6 and 7
    public void GroupingSplitsAHandIntoTheFewestHands(int[] numbers, int hands)
    {
        var groups = PlayCardAis.groupCardType(Cards(numbers));
        Assert.Equal(hands, PlayCardAis.hands);
        Assert.Equal(numbers.Length, groups.Sum(g => g.cardList.Count));
    }

    [Fact]
    public void APulledPairJoinsOnlyOneOfThePairsBesideIt()
    {
        // Without the straight 5..9, the pulled pair of 4 has a pair of 3 below it and a pair of 5 above it.
        int[] numbers = { 0, 0, 1, 1, 2, 2, 2, 3, 4, 5, 6 };
        Assert.Equal(numbers.Length, PlayCardAis.groupCardType(Cards(numbers)).Sum(g => g.cardList.Count));
    }
}
