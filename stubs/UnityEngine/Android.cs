// Stand-in for UnityEngine's Android bridge: there is no Java runtime here, so each call is
// printed, and CallStatic returns a new object of the class.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        protected readonly string className;

        public AndroidJavaObject(string className)
        {
            this.className = className;
        }

        public void Call(string methodName, params object[] args)
        {
            Console.WriteLine($"android: {className}.{methodName} with {args.Length} argument(s)");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            Console.WriteLine($"android: static {className}.{methodName} with {args.Length} argument(s)");
            return (T)(object)new AndroidJavaObject(className);
        }
    }
}
