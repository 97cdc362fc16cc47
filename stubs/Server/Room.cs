// Stand-in for the game server's private room (own code): seats, join/leave, presence and the owner's dissolve.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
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
            foreach (Account a in Seats.Keys) props[a.Id] = a.Props();
            Send(EventCode.Join, GameServer.P(ParameterCode.ActorLocationList, Seats.ToDictionary(e => e.Key.Id, e => e.Value),
                ParameterCode.ActorProperties, props));
        }

        /// <summary>Frees the seat before game 1 (Leave event to the others); false once started (the seat is kept).</summary>
        public bool Leave(Account a)
        {
            if (Started) return false;
            Seats.Remove(a);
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
                    Leave(a);
                    return 0;
                case OperationCode.RaiseEvent:
                    if (GameServer.Int(p, ParameterCode.Code) != (int)EventCode.CustomStatus) break;
                    Status[a.Id] = Convert.ToInt32(((IDictionary)p[(byte)ParameterCode.Data])[(byte)0]);
                    Send(EventCode.CustomStatus, GameServer.P(ParameterCode.Data, new Hashtable(Status)));
                    return 0;
                case OperationCode.CloseShareRoom:
                    if (!Started && a == Owner) Server.After = () => Dissolve(true);
                    return 0;
            }
            return (short)ErrorCode.OperationDisabled;
        }
    }
}
