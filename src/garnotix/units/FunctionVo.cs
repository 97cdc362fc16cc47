/*
 * Message carries a type, an argument array and a source, and reset clears only args and source.
 * FunctionVo invokes its method on target, not on obj.
 */
using System.Reflection;
namespace garnotix.units
{
    public class Message
    {
        public string type;
        virtual public object[] args { get; set; }
        public object source;

        public virtual void reset()
        {
            args = null;
            source = null;
        }
    }

    class FunctionVo
    {
        public object obj;
        public object target;
        public MethodInfo method;

        public FunctionVo() { }

        public void invoke(object[] args)
        {
            method.Invoke(target, args);
        }
    }
}
