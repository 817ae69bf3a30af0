// Stand-in for the Unity engine (UnityEngine): AndroidJavaClass and AndroidJavaObject, the bridge to
// Java classes. There is no Java VM here: a Java class is the .NET class of the same full name
// (e.g. com.example.Plugin) in the loaded assemblies or those they reference, as a plug-in's
// stand-in declares it, and a call is a call of the method of that name whose parameters take the
// arguments. A static call's returned object comes back wrapped in an AndroidJavaObject.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        internal readonly Type javaClass;
        internal readonly object instance;

        internal AndroidJavaObject(Type javaClass, object instance)
        {
            this.javaClass = javaClass;
            this.instance = instance;
        }

        public void Call(string methodName, params object[] args)
        {
            Invoke(javaClass, instance, methodName, args, BindingFlags.Instance);
        }

        public void Dispose() { }

        internal static object Invoke(Type type, object target, string methodName, object[] args, BindingFlags kind)
        {
            if (args == null) args = new object[0];
            foreach (MethodInfo m in type.GetMethods(BindingFlags.Public | kind))
            {
                if (m.Name != methodName || !Takes(m.GetParameters(), args)) continue;
                try
                {
                    return m.Invoke(target, args);
                }
                catch (TargetInvocationException e)
                {
                    throw e.InnerException ?? e;
                }
            }
            throw new MissingMethodException(type.FullName, methodName);
        }

        static bool Takes(ParameterInfo[] ps, object[] args)
        {
            if (ps.Length != args.Length) return false;
            for (int i = 0; i < ps.Length; i++)
            {
                if (args[i] == null ? ps[i].ParameterType.IsValueType : !ps[i].ParameterType.IsInstanceOfType(args[i])) return false;
            }
            return true;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(FindClass(className), null) { }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            object result = Invoke(javaClass, null, methodName, args, BindingFlags.Static);
            if (typeof(T) == typeof(AndroidJavaObject))
                return (T)(object)(result == null ? null : new AndroidJavaObject(result.GetType(), result));
            return (T)result;
        }

        static Type FindClass(string className)
        {
            List<Assembly> seen = new List<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
            for (int i = 0; i < seen.Count; i++)
            {
                Assembly asm = seen[i];
                if (asm.IsDynamic) continue;
                Type t = asm.GetType(className);
                if (t != null) return t;
                foreach (AssemblyName reference in asm.GetReferencedAssemblies())
                {
                    if (reference.Name.StartsWith("System", StringComparison.Ordinal) || reference.Name.StartsWith("Microsoft", StringComparison.Ordinal)) continue;
                    if (seen.Exists(a => a.GetName().Name == reference.Name)) continue;
                    try
                    {
                        seen.Add(Assembly.Load(reference));
                    }
                    catch (Exception) { }
                }
            }
            throw new TypeLoadException("java.lang.ClassNotFoundException: " + className);
        }
    }
}
