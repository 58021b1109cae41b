// Stand-in for the Unity engine's Android Java bridge (UnityEngine) with no Android device behind
// it: java.lang.Integer.toString(int, radix) is answered for real, and any other call throws, so
// there is no activity and no signature to read.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        protected string className;

        public AndroidJavaObject(string className, params object[] args) => this.className = className;

        private Exception NoDevice(string member) => new InvalidOperationException(string.Format("no Android device: {0}.{1}", className, member));

        public T Call<T>(string methodName, params object[] args) => throw NoDevice(methodName);

        public void Call(string methodName, params object[] args) => throw NoDevice(methodName);

        public T Get<T>(string fieldName) => throw NoDevice(fieldName);

        public T GetStatic<T>(string fieldName) => throw NoDevice(fieldName);

        public T CallStatic<T>(string methodName, params object[] args)
        {
            if (className == "java.lang.Integer" && methodName == "toString" && args.Length == 2)
            {
                return (T)(object)IntegerToString((int)args[0], (int)args[1]);
            }
            throw NoDevice(methodName);
        }

        /// <summary>Java's Integer.toString(i, radix): lowercase digits, a leading minus for negatives.</summary>
        private static string IntegerToString(int value, int radix)
        {
            if (radix < 2 || radix > 36)
            {
                radix = 10;
            }
            long rest = Math.Abs((long)value);
            string digits = "";
            do
            {
                digits = "0123456789abcdefghijklmnopqrstuvwxyz"[(int)(rest % radix)] + digits;
                rest /= radix;
            }
            while (rest > 0);
            return value < 0 ? "-" + digits : digits;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
