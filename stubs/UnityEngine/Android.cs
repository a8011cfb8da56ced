// Stand-in of the engine (UnityEngine): the Android bridge. There is no device and no Java here: every
// call answers nothing (a blank Java object where the answer is one, else null, 0, false or the type's
// default) and throws nothing; the host is told of each call on an object (EngineHost.AndroidCall).
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		readonly string m_className;

		public AndroidJavaObject(string className, params object[] args) { m_className = className; }

		public void Call(string methodName, params object[] args) { EngineHost.RaiseAndroidCall(m_className, methodName, args); }
		public ReturnType Call<ReturnType>(string methodName, params object[] args) { EngineHost.RaiseAndroidCall(m_className, methodName, args); return Blank<ReturnType>(methodName); }
		public void CallStatic(string methodName, params object[] args) { }
		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { return Blank<ReturnType>(methodName); }
		public FieldType Get<FieldType>(string fieldName) { return Blank<FieldType>(fieldName); }
		public FieldType GetStatic<FieldType>(string fieldName) { return Blank<FieldType>(fieldName); }
		public IntPtr GetRawClass() { return IntPtr.Zero; }
		public IntPtr GetRawObject() { return IntPtr.Zero; }
		public void Dispose() { }

		// A Java object that answers nothing, where the answer is one (named after the member it came from).
		static T Blank<T>(string member)
		{
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(member) : default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	// Code run on the Java UI thread (Activity.runOnUiThread); nothing runs it here.
	public delegate void AndroidJavaRunnable();

	// A C# object standing for a Java interface; Java never calls it here.
	public class AndroidJavaProxy
	{
		public AndroidJavaProxy(string javaInterface) { }
	}

	// A Java exception passed on to C#; nothing throws it here.
	public sealed class AndroidJavaException : Exception
	{
	}

#pragma warning disable CS8981 // the engine's name
	public struct jvalue
	{
		public IntPtr l;
	}
#pragma warning restore CS8981

	public static class AndroidJNI
	{
		public static IntPtr CallObjectMethod(IntPtr obj, IntPtr methodID, jvalue[] args) { return IntPtr.Zero; }
	}

	public static class AndroidJNIHelper
	{
		public static jvalue[] CreateJNIArgArray(object[] args) { return new jvalue[args != null ? args.Length : 0]; }
		public static IntPtr GetMethodID(IntPtr javaClass, string methodName, string signature) { return IntPtr.Zero; }
	}
}
