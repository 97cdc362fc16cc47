/*
 * Checks how CardLogic.PlayCardType classifies a play and which count it stores, and how
 * GlobalManager timeouts and intervals fire and stop. C and Hand turn card numbers into a player
 * whose hand can be larger than the play. The timer test drives frames itself through RunFor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using com.spring.paodekuai.card;
using com.spring.paohuzi.domain;
using garnotix.units;
using Xunit;

// The rules the jobs rest on: hand types (CardLogic) and the global timers (GlobalManager).
public class RulesTests
{
    // A card of number n (0 = "3" ... 12 = "2") and suit s, as Card(id) reads it.
    internal static Card C(int n, int s = 0) => new Card(s * 13 + (n + 2) % 13);

    /// <summary>
    /// Builds a player whose playCardList is the play, sorted, and whose cardList holds handSize
    /// cards; handSize must be at least the play's length, or Enumerable.Range throws on a negative
    /// count.
    /// </summary>
    internal static PlayerData Hand(int handSize, params Card[] play)
    {
        var p = new PlayerData();
        p.playCardList = play.ToList();
        CardLogic.cardListSort(p.playCardList);
        // The remaining hand is padded with copies of C(12, 3), which is id 3*13 + 14 % 13 = 40,
        // so only the hand size varies between cases.
        p.cardList = play.Concat(Enumerable.Range(0, handSize - play.Length).Select(i => C(12, 3))).ToList();
        return p;
    }

    /// <summary>
    /// Each row gives the expected type, the count stored in myPlayCardCount, and the card numbers;
    /// -1 rows are plays the code rejects, such as 5,3 or the run 12 down to 8.
    /// </summary>
    [Theory]
    [InlineData(0, 1, new[] { 5 })]
    [InlineData(1, 1, new[] { 5, 5 })]
    [InlineData(2, 5, new[] { 4, 3, 2, 1, 0 })]
    [InlineData(3, 2, new[] { 5, 5, 4, 4 })]
    [InlineData(4, 1, new[] { 5, 5, 5, 2, 0 })]
    [InlineData(5, 2, new[] { 6, 6, 6, 5, 5, 5, 3, 2, 1, 0 })]
    [InlineData(6, 1, new[] { 5, 5, 5, 5 })]
    [InlineData(-1, 1, new[] { 5, 3 })]
    [InlineData(-1, 1, new[] { 12, 11, 10, 9, 8 })]
    public void PlayCardTypeNamesEachHand(int type, int count, int[] numbers)
    {
        // Suits cycle with i % 4, so every card in a row gets its own id even when numbers repeat.
        var user = Hand(16, numbers.Select((n, i) => C(n, i % 4)).ToArray());
        Assert.Equal(type, CardLogic.PlayCardType(user));
        // The count is checked only for accepted plays, because a rejected play's count is not
        // asserted.
        if (type >= 0) Assert.Equal(count, user.myPlayCardCount);
    }

    [Fact]
    public void ATripleWithFewerKickersOnlyEndsAHand()
    {
        // The same triple plus one card is accepted when it makes up the whole 4-card hand, and
        // rejected when 6 cards would remain.
        Assert.Equal(4, CardLogic.PlayCardType(Hand(4, C(5), C(5, 1), C(5, 2), C(2))));
        Assert.Equal(-1, CardLogic.PlayCardType(Hand(10, C(5), C(5, 1), C(5, 2), C(2))));
    }

    [Fact]
    public void AChainOfTriplesIsNamedByItsTopTriple()
    {
        var user = Hand(15, new[] { 7, 7, 7, 6, 6, 6, 5, 5, 5, 3, 3, 2, 2, 1, 0 }.Select((n, i) => C(n, i % 4)).ToArray());
        Assert.Equal(5, CardLogic.PlayCardType(user));
        // Three triples (7, 6, 5) with six kickers give a count of 3 and the number of the highest
        // triple, 7.
        Assert.Equal((3, 7), (user.myPlayCardCount, user.myPlayCardNumber));
    }

    /// <summary>
    /// Busy-waits on the wall clock, calling Player.Frame about every 10 ms, so anything that fires
    /// from frames runs during the wait.
    /// </summary>
    static void RunFor(int ms)
    {
        var end = DateTime.Now.AddMilliseconds(ms);
        while (DateTime.Now < end) { UnityEngine.Player.Frame(); Thread.Sleep(10); }
    }

    [Fact]
    public void TimeoutsFireOnceAndIntervalsUntilRemovedOrCounted()
    {
        int once = 0, every = 0, twice = 0, removed = 0;
        Action onceF = () => once++, everyF = () => every++, twiceF = () => twice++, removedF = () => removed++;
        GlobalManager.setTimeout(onceF, 50);
        GlobalManager.setInterval(everyF, 50);
        // The third argument limits this interval to two runs, which the assertion twice == 2
        // checks.
        GlobalManager.setInterval(twiceF, 50, 2);
        GlobalManager.setTimeout(removedF, 50);
        // Removing right after setting, before any frame runs, must cancel the timeout, so removed
        // stays 0.
        GlobalManager.removeTimeout(removedF);
        // A timeout that sets itself again when it fires, and cancels that at once, fires once.
        int again = 0;
        Action againF = null;
        againF = () => { if (again++ == 0) { GlobalManager.setTimeout(againF, 50); GlobalManager.removeTimeout(againF); } };
        GlobalManager.setTimeout(againF, 50);
        RunFor(400);
        Assert.Equal(1, once);
        Assert.Equal(1, again);
        Assert.Equal(2, twice);
        Assert.Equal(0, removed);
        // 400 ms at a 50 ms interval allows several runs; only a lower bound of 3 is checked
        // because frame timing drifts.
        Assert.True(every >= 3);
        GlobalManager.removeInterval(everyF);
        // After removeInterval, a further 200 ms of frames must not change the count.
        int stopped = every;
        RunFor(200);
        Assert.Equal(stopped, every);
    }
}
