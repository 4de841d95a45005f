// Stand-in for Unity's AndroidJavaClass/AndroidJavaObject: the device side of the JNI calls the game
// makes, answering ANDROID_ID with 16 hex digits of this machine's device id.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        private readonly string _className;

        /// <summary>
        /// The constructor arguments are ignored in this stub, unlike Unity, which passes them to
        /// the Java constructor.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args) { _className = className; }

        public T GetStatic<T>(string fieldName) { return Answer<T>(fieldName); }
        public T Call<T>(string methodName, params object[] args) { return Answer<T>(methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { return Answer<T>(methodName, args); }

        private T Answer<T>(string member, params object[] args)
        {
            object value;
            switch (_className + "." + member)
            {
                case "com.unity3d.player.UnityPlayer.currentActivity":
                    value = new AndroidJavaObject("android.app.Activity"); break;
                case "android.app.Activity.getContentResolver":
                    value = new AndroidJavaObject("android.content.ContentResolver"); break;
                case "android.provider.Settings$Secure.ANDROID_ID":
                    value = "android_id"; break;
                case "android.provider.Settings$Secure.getString":
                    if (args.Length != 2 || !"android_id".Equals(args[1])) goto default;
                    value = SystemInfo.deviceUniqueIdentifier.Substring(0, 16); break;
                // Any other member throws in this stub, where Unity would make the call through
                // JNI.
                default:
                    throw new InvalidOperationException("java.lang.NoSuchMethodError: " + _className + "." + member);
            }
            return (T)value;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
