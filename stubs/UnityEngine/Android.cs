// A stand-in for the Android activity that the Unity player runs in, and for its ad, billing,
// rating and redeem-code SDK, which are not rebuilt: each call is printed as
// "android: <method>(<args>)"; Call<int> answers what the host was told for that name, else 0; a
// payment stays unpaid, and a video or a rating unlocks nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        // What the activity answers, by method name; set by the host program.
        public static Dictionary<string, int> answers = new Dictionary<string, int>();

        public AndroidJavaObject(string className)
        {
        }

        public T GetStatic<T>(string fieldName)
        {
            return (T)(object)new AndroidJavaObject(fieldName);
        }

        public void Call(string methodName, params object[] args)
        {
            Console.WriteLine("android: " + methodName + "(" + string.Join(", ", args) + ")");
        }

        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            answers.TryGetValue(methodName, out int answer);
            return (T)(object)answer;
        }

        // Releases the JNI reference; the stand-in holds none.
        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
