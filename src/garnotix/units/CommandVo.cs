/*
 * Keeps, for one command name, a list of handlers found by reflection and calls them all with the
 * same argument array. A handler is keyed by its registering object and method name, so
 * registering the same pair again only logs a warning. invoke drops instance handlers whose object
 * is null and returns how many handlers remain.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
namespace garnotix.units
{
    class CommandVo
    {
        public string cmd;
        List<FunctionVo> funcList = new List<FunctionVo>();

        public CommandVo () { }

        public int invoke (object[] args)
        {
            // The loop runs from the end so that RemoveAt does not shift entries not yet visited.
            // As a result, the handler registered last runs first. With nothing registered the
            // loop does not run and the method returns 0.
            for (int i = funcList.Count - 1; i >= 0; i--)
            {
                FunctionVo vo = funcList[i];
                if (vo.obj != null || vo.method.IsStatic)
                {
                    vo.invoke(args);
                }
                else
                {
                    funcList.RemoveAt(i);
                }
            }
            return funcList.Count;
        }

        public void add(object obj, string method)
        {
            if (isRegistered(obj, method))
            {
                LogManager.warn("指令:", cmd, "方法", method, "已经注册过,不能重复注册");
                return;
            }

            Type type = obj.GetType();

            // The name is looked up among public, non-public, instance and static methods. If
            // nothing is found, nothing is registered and nothing is logged.
            MethodInfo info = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            if (info != null)
            {
                FunctionVo vo = new FunctionVo()
                {
                    obj = obj,
                    method = info,
                    target = obj
                };

                funcList.Add(vo);
            }
            
        }

        /// <summary>
        /// obj is the identity used for duplicate checks and removal, while target is the instance
        /// the method is invoked on, so the two can differ.
        /// </summary>
        public void add(object obj, MethodInfo method, object target)
        {
            if (method == null || isRegistered(obj, method.Name))
            {
                LogManager.warn("指令:", cmd, "方法", method, "已经注册过,不能重复注册");
                return;
            }

            FunctionVo vo = new FunctionVo()
            {
                obj = obj,
                method = method,
                target = target
            };

            funcList.Add(vo);
        }

        /// <summary>
        /// A null method removes every entry of obj. A named method also removes static entries
        /// with that name that were registered under any other object.
        /// </summary>
        public void remove(object obj, string method = null)
        {
            for (int i = funcList.Count - 1; i >= 0; i--)
            {
                FunctionVo vo = funcList[i];
                if (vo.obj == obj)
                {
                    if (method == null || method == vo.method.Name)
                    {
                        funcList.RemoveAt(i);
                    }
                }
                else if (method == vo.method.Name && vo.method.IsStatic)
                {
                    funcList.RemoveAt(i);
                }
            }
        }

        bool isRegistered(object obj, string method)
        {
            for (int i = funcList.Count - 1; i >= 0; i--)
            {
                FunctionVo vo = funcList[i];
                if (vo.obj == obj && vo.method.Name == method)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
