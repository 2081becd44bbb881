// Stand-in for the Unity engine's Android bridge. A Java class is found by its full name among the
// C# classes of the same full name (the Java-side stand-ins beside this file); calls go by reflection.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public class AndroidJavaObject : IDisposable
    {
        internal Type type;
        internal object instance;

        internal AndroidJavaObject(Type type, object instance) { this.type = type; this.instance = instance; }

        internal static AndroidJavaObject Wrap(object o) { return o == null ? null : o as AndroidJavaObject ?? new AndroidJavaObject(o.GetType(), o); }

        object Invoke(string name, bool isStatic, object[] args)
        {
            args = (args ?? new object[0]).Select(a => a is AndroidJavaObject ? ((AndroidJavaObject)a).instance : a).ToArray();
            BindingFlags flags = BindingFlags.Public | (isStatic ? BindingFlags.Static : BindingFlags.Instance);
            // Methods are matched by name and argument count only, taking the first one found;
            // Unity resolves overloads by a JNI signature built from the argument types.
            MethodInfo m = type.GetMethods(flags).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
            if (m == null) throw new Exception("java.lang.NoSuchMethodError: " + type.FullName + "." + name);
            ParameterInfo[] ps = m.GetParameters();
            for (int i = 0; i < args.Length; i++)
                if (args[i] != null && !ps[i].ParameterType.IsInstanceOfType(args[i])) args[i] = Convert.ChangeType(args[i], ps[i].ParameterType);
            try { return m.Invoke(isStatic ? null : instance, args); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        static T As<T>(object result) { return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)Wrap(result) : (T)result; }

        public void Call(string methodName, params object[] args) { Invoke(methodName, false, args); }
        public void CallStatic(string methodName, params object[] args) { Invoke(methodName, true, args); }
        public T CallStatic<T>(string methodName, params object[] args) { return As<T>(Invoke(methodName, true, args)); }

        public T GetStatic<T>(string fieldName)
        {
            FieldInfo f = type.GetField(fieldName, BindingFlags.Public | BindingFlags.Static);
            if (f == null) throw new Exception("java.lang.NoSuchFieldError: " + fieldName);
            return As<T>(f.GetValue(null));
        }

        /// <summary>
        /// Does nothing here; Unity's Dispose releases the reference to the Java object.
        /// </summary>
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(Find(className), null) { }

        static Type Find(string className)
        {
            Type t = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).FirstOrDefault(x => x != null);
            if (t == null) throw new Exception("java.lang.ClassNotFoundException: " + className);
            return t;
        }
    }
}
