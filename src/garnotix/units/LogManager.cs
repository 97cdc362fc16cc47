using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace garnotix.units
{
    /// <summary>
    /// Levelled log: the arguments are joined with spaces, dictionaries and lists are written out
    /// in full, and the line goes to Debug.Log (debug, info), LogWarning (warn) or LogError (fail).
    /// </summary>
    public class LogManager
    {
        public static void debug(params object[] args) { Debug.Log(join(args)); }

        public static void info(params object[] args) { Debug.Log(join(args)); }

        public static void warn(params object[] args) { Debug.LogWarning(join(args)); }

        public static void fail(params object[] args) { Debug.LogError(join(args)); }

        static string join(object[] args)
        {
            return string.Join(" ", Array.ConvertAll(args ?? new object[1], str));
        }

        static string str(object o)
        {
            List<string> list = new List<string>();
            if (o is IDictionary)
            {
                foreach (DictionaryEntry e in (IDictionary)o) list.Add(str(e.Key) + ":" + str(e.Value));
                return "{" + string.Join(",", list) + "}";
            }
            if (o is IList)
            {
                foreach (object e in (IList)o) list.Add(str(e));
                return "[" + string.Join(",", list) + "]";
            }
            return o == null ? "null" : o.ToString();
        }
    }
}
