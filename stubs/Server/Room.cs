// Stand-in for the game server's private room (own code): seats, join/leave, presence and the owner's dissolve.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using ALMETRA.Operations;

namespace Server
{
    /// <summary>
    /// A room of three seats. The operations a seated player sends that the lobby does not know come to Op;
    /// the hand flow (ready, deal, plays, game over, votes, chat, reconnect) belongs there too.
    /// </summary>
    public class Room
    {
        public readonly GameServer Server;
        public readonly int Id, Rounds, Cost;
        public readonly Account Owner;
        /// <summary>Rounds left, counting the current one (GameProperties key 2).</summary>
        public int Remaining;
        /// <summary>A hand is being played: the login reply then carries the room id, and the client sends GetCards.</summary>
        public bool InHand;
        /// <summary>The create options by ParameterCode byte (cardListIndrawCount, StartCard, Killcardcount, hasBaodiScore).</summary>
        public readonly Dictionary<byte, int> Options = new Dictionary<byte, int>();
        /// <summary>Seated players → seat 1..3.</summary>
        public readonly Dictionary<Account, int> Seats = new Dictionary<Account, int>();
        /// <summary>userId → cumulative score.</summary>
        public readonly Dictionary<int, int> Scores = new Dictionary<int, int>();
        /// <summary>userId → presence status (0 active, 1 busy).</summary>
        public readonly Dictionary<int, int> Status = new Dictionary<int, int>();

        public Room(GameServer server, int id, Account owner, int rounds, int cost, string options)
        {
            Server = server;
            Id = id;
            Owner = owner;
            Rounds = Remaining = rounds;
            Cost = cost;
            if (options != "")
                foreach (JsonProperty e in JsonDocument.Parse(options).RootElement.EnumerateObject())
                    Options[byte.Parse(e.Name)] = (int)e.Value.GetDouble();
        }

        int Option(ParameterCode k, int otherwise) => Options.TryGetValue((byte)k, out int v) ? v : otherwise;

        public int CardsPerHand => Option(ParameterCode.cardListIndrawCount, 16);

        /// <summary>Game 1 has been dealt: leaving keeps the seat and dissolving needs a vote.</summary>
        public bool Started => InHand || Remaining < Rounds;

        public Hashtable GameProperties() => new Hashtable
        {
            { (byte)0, Owner.Id }, { (byte)1, Rounds }, { (byte)2, Remaining }, { (byte)3, new Dictionary<int, int>(Scores) },
            { (byte)4, CardsPerHand }, { (byte)6, Option(ParameterCode.Killcardcount, 0) }
        };

        /// <summary>A row of GetShareRoom's lists: id, rounds, rounds played, seconds to expiry (rooms do not expire here), online.</summary>
        public Hashtable Summary() => new Hashtable
        {
            { (byte)0, Id }, { (byte)1, Rounds }, { (byte)2, Rounds - Remaining }, { (byte)3, 0 },
            { (byte)4, Seats.Keys.Count(a => a.Session != null) }
        };

        /// <summary>Sends an event to the seated players who are online.</summary>
        public void Send(EventCode code, Dictionary<byte, object> p, Account except = null)
        {
            foreach (Account a in Seats.Keys.ToList())
                if (a != except) a.Session?.Event(code, p);
        }

        /// <summary>Seats the player (again, if already seated); 17 when full.</summary>
        public short Join(Account a)
        {
            if (!Seats.ContainsKey(a))
            {
                if (Seats.Count >= 3) return (short)ErrorCode.RoomFull;
                Seats[a] = Enumerable.Range(1, 3).First(i => !Seats.ContainsValue(i));
            }
            a.Room = this;
            return 0;
        }

        /// <summary>The Join event with every seated player, to all of them.</summary>
        public void SendJoin()
        {
            var props = new Hashtable();
            foreach (Account a in Seats.Keys)
            {
                var x = a.Props();
                x[(byte)ParameterCode.IsOnline] = a.Session != null;
                props[a.Id] = x;
            }
            Send(EventCode.Join, GameServer.P(ParameterCode.ActorLocationList, Seats.ToDictionary(e => e.Key.Id, e => e.Value),
                ParameterCode.ActorProperties, props));
        }

        /// <summary>
        /// After a join from the lobby: the Join event; then, to the one who came, the seats that are ready and, if he left
        /// during this hand, the table (as GetCards gives it). The client keeps the Join event until its room screen's first
        /// frame and takes at once what arrives with it (PhotonClient.update runs every 100 ms), so these follow a moment later.
        /// </summary>
        public void Entered(Account a)
        {
            SendJoin();
            bool back = away.Remove(a);
            Later(500, () =>
            {
                foreach (Account b in ready) a.Session?.Event(EventCode.ReadyShareRoom, GameServer.P(ParameterCode.ActorNr, b.Id));
                if (back && InHand) Resume(a);
            });
        }

        /// <summary>Runs the action under the server's lock after ms milliseconds.</summary>
        void Later(int ms, Action action) => Task.Delay(ms).ContinueWith(_ => { lock (Server) action(); });

        /// <summary>The table to a returning player: GameAllInfoEvent, then who is online (Disconnect).</summary>
        void Resume(Account a)
        {
            a.Session?.Event(EventCode.GameAllInfoEvent, AllInfo(a));
            a.Session?.Event(EventCode.Disconnect, GameServer.P(ParameterCode.IsOnline, new Hashtable(Seats.Keys.ToDictionary(b => b.Id, b => b.Session != null))));
        }

        /// <summary>Frees the seat before game 1 (Leave event to the others); false once started (the seat is kept).</summary>
        public bool Leave(Account a)
        {
            if (Started) return false;
            Seats.Remove(a);
            ready.Remove(a);
            Status.Remove(a.Id);
            a.Room = null;
            Send(EventCode.Leave, GameServer.P(ParameterCode.ActorNr, a.Id));
            return true;
        }

        /// <summary>Ends the room: CloseShareRoom to the players; with refund, the owner gets the cost back.</summary>
        public void Dissolve(bool refund)
        {
            Server.Rooms.Remove(Id);
            Send(EventCode.CloseShareRoom, GameServer.P(ParameterCode.GameId, Id));
            foreach (Account a in Seats.Keys) a.Room = null;
            if (!refund) return;
            Server.Charge(Owner, Cost);
            Owner.Session?.Event(EventCode.RefundShareRoom, GameServer.P(ParameterCode.ActorNr, Cost));
        }

        /// <summary>A seated player's operation; the reply goes out under the same code.</summary>
        public short Op(Account a, OperationCode op, Dictionary<byte, object> p, Dictionary<byte, object> r)
        {
            switch (op)
            {
                case OperationCode.Leave:
                    if (!Leave(a)) away.Add(a);
                    return 0;
                case OperationCode.RaiseEvent:
                    if (GameServer.Int(p, ParameterCode.Code) == (int)EventCode.Chat)
                    {
                        // Chat goes to the whole room, the sender too, with the payload as a Hashtable of byte keys.
                        Send(EventCode.Chat, GameServer.P(ParameterCode.ActorNr, a.Id, ParameterCode.Data, new Hashtable((IDictionary)p[(byte)ParameterCode.Data])));
                        return 0;
                    }
                    if (GameServer.Int(p, ParameterCode.Code) != (int)EventCode.CustomStatus) break;
                    Status[a.Id] = Convert.ToInt32(((IDictionary)p[(byte)ParameterCode.Data])[(byte)0]);
                    Send(EventCode.CustomStatus, GameServer.P(ParameterCode.Data, new Hashtable(Status)));
                    return 0;
                case OperationCode.CloseShareRoom:
                    if (!Started && a == Owner) Server.After = () => Dissolve(true);
                    else if (Started) Vote(a, GameServer.Int(p, ParameterCode.Code));
                    return 0;
                case OperationCode.ReadyShareRoom:
                    if (InHand || !ready.Add(a)) return 0;
                    Send(EventCode.ReadyShareRoom, GameServer.P(ParameterCode.ActorNr, a.Id));
                    if (ready.Count == 3) Server.After = Deal;
                    return 0;
                case OperationCode.Play:
                case OperationCode.Contact:
                    return Play(a, (byte[])p[(byte)ParameterCode.CardCodes]);
                case OperationCode.GetCards:
                    if (!InHand) return (short)ErrorCode.OperationDisabled;
                    away.Remove(a);
                    Server.After = () => Resume(a);
                    return 0;
            }
            return (short)ErrorCode.OperationDisabled;
        }

        // The hand: who is ready, who left it (seat kept), the cards held, the play to beat (model, count, face; null = free
        // lead) and by whom, the plays and passes so far; per player: wins, draws, bombs, springs, best hand, hands played.
        readonly HashSet<Account> ready = new HashSet<Account>(), away = new HashSet<Account>();
        readonly Dictionary<Account, List<byte>> hands = new Dictionary<Account, List<byte>>();
        readonly List<Hashtable> actions = new List<Hashtable>();
        readonly Dictionary<Account, int[]> stats = new Dictionary<Account, int[]>();
        Account lastBy, winner;
        /// <summary>The player to act, since when.</summary>
        public Account Turn;
        DateTime turnSince;
        /// <summary>When set, the next deals give these cards in seat order (a stacked deck) instead of a shuffled one.</summary>
        public List<byte> Deck;
        int[] table;
        bool spadeThree;
        Hashtable votes;
        Account applicant;
        ShareLog log;
        const int TurnSeconds = 15, BombMoney = 10, VoteSeconds = 60;

        /// <summary>Card id → number 0 ("3") .. 12 ("2"), as the client's Card reads it.</summary>
        static int N(byte id) => (id % 13 + 11) % 13;

        Account Next(Account a) => Seats.First(e => e.Value == Seats[a] % 3 + 1).Key;

        /// <summary>Deals 16 (48 cards: no ♥♣♦2, no ♦A) or 15 (45: also no ♥♣A, no ♦K); game 1 is led by ♠3's holder, later ones by the last winner.</summary>
        void Deal()
        {
            var deck = Deck ?? Enumerable.Range(0, 52).Select(i => (byte)i)
                .Where(i => i != 14 && i != 27 && i != 40 && i != 39 && (CardsPerHand == 16 || i != 13 && i != 26 && i != 51))
                .OrderBy(i => Server.Random.Next()).ToList();
            int k = 0;
            foreach (Account a in Seats.Keys) hands[a] = deck.GetRange(CardsPerHand * k++, CardsPerHand);
            bool first = Remaining == Rounds;
            Turn = first || winner == null || !Seats.ContainsKey(winner) ? hands.First(h => h.Value.Contains(2)).Key : winner;
            turnSince = DateTime.Now;
            spadeThree = first && Option(ParameterCode.StartCard, -1) == 2;
            table = null;
            InHand = true;
            foreach (Account a in Seats.Keys) if (!stats.ContainsKey(a)) stats[a] = new int[6];
            ready.Clear();
            actions.Clear();
            foreach (Account a in Seats.Keys)
                a.Session?.Event(EventCode.Deal, GameServer.P(ParameterCode.CardData, hands[a].ToArray(), ParameterCode.TrunActorNr, Turn.Id,
                    ParameterCode.IsPlay, true, ParameterCode.TrunRemainTime, TurnSeconds));
        }

        /// <summary>
        /// Names a play: {model, count, face} or null. 0 single, 1 pair, 6 bomb, 2 straight (5+, no "2"), 3 consecutive
        /// pairs, 4 triple with two (fewer only as the whole hand), 5 consecutive triples with two each (fewer as the whole hand).
        /// </summary>
        static int[] Kind(byte[] cards, bool whole)
        {
            var g = cards.GroupBy(N).ToDictionary(x => x.Key, x => x.Count());
            int len = cards.Length, top = g.Keys.Max();
            bool run = top - g.Keys.Min() == g.Count - 1;
            if (g.Count == 1 && len != 3) return len == 1 ? new[] { 0, 1, top } : len == 2 ? new[] { 1, 1, top } : len == 4 ? new[] { 6, 1, top } : null;
            if (run && len >= 5 && g.Values.All(c => c == 1) && top < 12) return new[] { 2, len, top };
            if (run && g.Values.All(c => c == 2)) return new[] { 3, g.Count, top };
            var t = g.Where(x => x.Value >= 3).Select(x => x.Key).OrderByDescending(x => x).ToList();
            for (int n = t.Count; n > 0; n--)
                for (int i = 0; i + n <= t.Count; i++)
                    if (t[i] - t[i + n - 1] == n - 1 && (len == 5 * n || whole && len < 5 * n && len >= 3 * n))
                        return new[] { n == 1 ? 4 : 5, n, t[i] };
            return null;
        }

        /// <summary>A play or (empty) pass by the player to act: 10 without ♠3 in game 1's first play, 1 when not allowed.</summary>
        short Play(Account a, byte[] cards)
        {
            List<byte> hand = InHand && a == Turn ? hands[a] : null;
            int[] kind = cards.Length > 0 && hand != null && cards.Distinct().Count() == cards.Length && cards.All(hand.Contains)
                ? Kind(cards, cards.Length == hand.Count) : null;
            if (hand == null || cards.Length == 0 && table == null) return (short)ErrorCode.OperationDisabled;
            if (cards.Length > 0)
            {
                if (spadeThree && !cards.Contains((byte)2)) return (short)ErrorCode.ModelCountError;
                if (kind == null || table != null && (kind[0] == 6 ? table[0] == 6 && kind[2] <= table[2]
                    : kind[0] != table[0] || kind[1] != table[1] || kind[2] <= table[2])) return (short)ErrorCode.OperationDisabled;
                hand.RemoveAll(cards.Contains);
                table = kind;
                lastBy = a;
                spadeThree = false;
                if (kind[0] == 6) stats[a][2]++;
            }
            Turn = Next(a);
            turnSince = DateTime.Now;
            if (Turn == lastBy) table = null;
            int[] t = kind ?? table ?? new int[3];
            actions.Add(new Hashtable { { (byte)ParameterCode.ActorNr, a.Id }, { (byte)ParameterCode.OutCardCodes, cards },
                { (byte)ParameterCode.Model, t[0] }, { (byte)ParameterCode.ModelCount, t[1] }, { (byte)ParameterCode.FaceSize, (byte)t[2] } });
            Server.After = () =>
            {
                Send(EventCode.OutCard, GameServer.P(ParameterCode.ActorNr, a.Id, ParameterCode.SurplusCardCount, hand.Count,
                    ParameterCode.OutCardCodes, cards, ParameterCode.Model, (byte)t[0], ParameterCode.ModelCount, (byte)t[1],
                    ParameterCode.FaceSize, (byte)t[2], ParameterCode.TrunActorNr, Turn.Id, ParameterCode.IsPlay, table == null,
                    ParameterCode.TrunRemainTime, TurnSeconds));
                if (kind != null && kind[0] == 6)
                {
                    var money = new Hashtable();
                    foreach (Account b in Seats.Keys)
                    {
                        int m = b == a ? 2 * BombMoney : -BombMoney;
                        Scores[b.Id] = Scores.GetValueOrDefault(b.Id) + m;
                        money[b.Id] = GameServer.P(ParameterCode.BomMoney, m);
                    }
                    Send(EventCode.SenBombMoney, GameServer.P(ParameterCode.BomMoneyInfo, money));
                }
                if (hand.Count == 0) HandOver(a);
            };
            return 0;
        }

        /// <summary>
        /// Ends the hand (won by w, or null when dissolved mid-hand: nobody scores): each loser pays his cards left
        /// (one card: nothing; all of them, 全关: double) to the winner; GameOver, the room's change, the log; the room
        /// ends when its rounds are used up. WinFailStatus as the client's QingTingType: 0 lost, 1 won, 2 won with a
        /// 全关, 3 lost by a 全关, 4 neither.
        /// </summary>
        void HandOver(Account w)
        {
            var info = new Hashtable();
            var sub = new Dictionary<Account, int>();
            bool spring = false;
            foreach (Account b in Seats.Keys.Where(b => b != w))
            {
                int left = hands[b].Count;
                bool closed = left == CardsPerHand && w != null;
                spring |= closed;
                sub[b] = w == null || left == 1 ? 0 : -left * (closed ? 2 : 1);
                info[b.Id] = GameServer.P(ParameterCode.WinFailStatus, (byte)(w == null ? 4 : closed ? 3 : 0), ParameterCode.Card, hands[b].ToArray());
            }
            if (w != null)
            {
                sub[w] = -sub.Values.Sum();
                info[w.Id] = GameServer.P(ParameterCode.WinFailStatus, (byte)(spring ? 2 : 1), ParameterCode.Card, new byte[0]);
                stats[w][0]++;
                if (spring) stats[w][3]++;
                winner = w;
            }
            InHand = false;
            Remaining--;
            log ??= new ShareLog { SeqId = Server.Logs.Count + 1, RoomId = Id };
            if (!Server.Logs.Contains(log)) Server.Logs.Add(log);
            log.Rows.Clear();
            foreach (Account b in Seats.Keys)
            {
                int[] st = stats[b];
                Scores[b.Id] = Scores.GetValueOrDefault(b.Id) + sub[b];
                ((IDictionary)info[b.Id])[(byte)ParameterCode.AddExp] = sub[b];
                st[1] += w == null ? 1 : 0;
                st[4] = Math.Max(st[4], sub[b]);
                st[5]++;
                log.Rows.Add(new Hashtable { { (byte)0, Id }, { (byte)1, b.Id }, { (byte)2, b.NickName }, { (byte)3, log.Time.ToString("yyyy-MM-dd") },
                    { (byte)4, st[4] }, { (byte)5, 0 }, { (byte)6, st[0] }, { (byte)7, st[5] }, { (byte)8, Scores[b.Id] }, { (byte)9, log.SeqId },
                    { (byte)10, st[1] }, { (byte)11, 0 }, { (byte)12, 0 }, { (byte)13, st[2] }, { (byte)14, st[3] } });
                log.Details.Add(new Hashtable { { (byte)0, Id }, { (byte)1, b.Id }, { (byte)2, b.NickName }, { (byte)3, DateTime.Now.ToString("HH:mm") },
                    { (byte)4, sub[b] }, { (byte)5, Scores[b.Id] }, { (byte)6, (byte)(b == w ? 1 : 0) }, { (byte)7, (byte)(Rounds - Remaining) },
                    { (byte)8, hands[b].Count }, { (byte)9, actions.Count(x => (int)x[(byte)ParameterCode.ActorNr] == b.Id && (int)x[(byte)ParameterCode.Model] == 6
                        && ((byte[])x[(byte)ParameterCode.OutCardCodes]).Length > 0) }, { (byte)10, b == w && spring ? 1 : 0 } });
            }
            Send(EventCode.GameOver, GameServer.P(ParameterCode.OverType, 0, ParameterCode.GameOverInfo, info));
            Send(EventCode.ShareRoomChanged, GameServer.P(ParameterCode.GameProperties, GameProperties()));
            if (Remaining == 0) Dissolve(false);
        }

        /// <summary>A dissolve vote (0 asks, 1 agrees, 2 refuses), with three seated: ApplyCloseRoome to all after each;
        /// a refusal ends the vote, three agreements end the hand (if any) and the room. When the countdown runs out,
        /// those who have not chosen agree.</summary>
        void Vote(Account a, int code)
        {
            if (Seats.Count < 3 || (votes == null) != (code == 0)) return;
            votes ??= new Hashtable();
            if (code == 0)
            {
                applicant = a;
                Hashtable open = votes;
                Later(VoteSeconds * 1000, () =>
                {
                    if (votes != open) return;
                    foreach (Account b in Seats.Keys) if (!votes.ContainsKey(b.Id)) votes[b.Id] = (byte)1;
                    Tally(votes);
                });
            }
            votes[a.Id] = (byte)(code == 0 ? 1 : code);
            Hashtable shown = votes;
            if (code == 2) votes = null;
            Server.After = () => Tally(shown);
        }

        /// <summary>The votes so far to all; with three agreements, the end of the hand (if any) and the room.</summary>
        void Tally(Hashtable shown)
        {
            Send(EventCode.ApplyCloseRoome, GameServer.P(ParameterCode.ActorNr, applicant.Id, ParameterCode.Time, VoteSeconds, ParameterCode.ActorProperties, shown));
            if (votes == null || votes.Count < 3) return;
            votes = null;
            if (InHand) HandOver(null);
            if (Server.Rooms.ContainsKey(Id)) Dissolve(false);
        }

        /// <summary>The hand as GameAllInfoEvent gives it to a returning player: room, seats, the plays so far, his cards.</summary>
        Dictionary<byte, object> AllInfo(Account a)
        {
            var players = new Hashtable();
            foreach (var e in Seats)
                players[e.Key.Id] = GameServer.P(ParameterCode.SeatLocation, e.Value, ParameterCode.NickName, e.Key.NickName, ParameterCode.Ip, e.Key.Ip,
                    ParameterCode.Score, 0, ParameterCode.IsAlone, hands[e.Key].Count == 1 ? 1 : 0, ParameterCode.Avatar, "");
            var done = new Hashtable();
            for (int i = 0; i < actions.Count; i++) done[i] = actions[i];
            var held = new Hashtable();
            foreach (byte c in hands[a]) held[c] = (byte)0;
            return GameServer.P(ParameterCode.ModelCount, new Hashtable { { (byte)ParameterCode.GameId, Id }, { (byte)ParameterCode.ActorProperties, GameProperties() },
                { (byte)ParameterCode.ActiveNr, Seats[Turn] }, { (byte)ParameterCode.IsPlay, table == null ? 0 : 1 },
                { (byte)ParameterCode.RoundCount, actions.Count }, { (byte)ParameterCode.TrunRemainTime, Math.Max(0, TurnSeconds - (int)(DateTime.Now - turnSince).TotalSeconds) } },
                ParameterCode.Card, players, ParameterCode.ActiveNr, done, ParameterCode.Phone, held);
        }

        /// <summary>Tells the others that a seated player dropped or came back (Disconnect, IsOnline).</summary>
        public void Online(Account a, bool on) => Send(EventCode.Disconnect, GameServer.P(ParameterCode.IsOnline, new Hashtable { { a.Id, on } }), a);
    }
}
