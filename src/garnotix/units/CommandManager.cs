using System.Collections.Generic;
using System.Reflection;
namespace garnotix.units
{
    /// <summary>
    /// Named commands, each a CommandVo of registered methods. A broadcast that finds no handler
    /// left drops the command.
    /// </summary>
    public class CommandManager
    {
        /// <summary>
        /// Static, so one table serves the whole process and every caller; commands are keyed by
        /// name.
        /// </summary>
        static Dictionary<string, CommandVo> cmdDict = new Dictionary<string, CommandVo>();

        public static void addListener(string cmd, object obj, MethodInfo method, object target)
        {
            CommandVo vo;
            if (!cmdDict.TryGetValue(cmd, out vo))
            {
                vo = new CommandVo() { cmd = cmd };
                cmdDict.Add(cmd, vo);
            }
            vo.add(obj, method, target);
        }

        /// <summary>
        /// An unknown command is ignored. The entry itself is never removed here, only by
        /// broadcast.
        /// </summary>
        public static void removeListener(string cmd, object obj, string method = null)
        {
            CommandVo vo;
            if (cmdDict.TryGetValue(cmd, out vo))
            {
                vo.remove(obj, method);
            }
        }

        /// <summary>
        /// An unknown command is ignored.
        /// </summary>
        public static void broadcast(string cmd, params object[] args)
        {
            CommandVo vo;
            if (cmdDict.TryGetValue(cmd, out vo) && vo.invoke(args) == 0)
            {
                cmdDict.Remove(cmd);
            }
        }
    }
}
