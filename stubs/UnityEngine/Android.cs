// Stand-in for UnityEngine's Android Java interop (AndroidJavaObject/Class/Proxy, AndroidJNI): no Java here; each call prints one line and returns the type's default.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		protected readonly string className;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
			EngineHost.Print("[java] new " + className + "(" + Args(args) + ")");
		}

		// A Java object handed back by a call; nothing is printed for it.
		protected AndroidJavaObject(string className, bool quiet)
		{
			this.className = className;
		}

		public override string ToString() => className;

		internal static string Args(object[] args)
		{
			if (args == null)
			{
				return "";
			}
			return string.Join(", ", args.Select(a => a == null ? "null" : a is string s ? "\"" + s + "\"" : Convert.ToString(a, CultureInfo.InvariantCulture)));
		}

		T Result<T>(string line, string member)
		{
			EngineHost.Print("[java] " + className + "." + line);
			if (typeof(T) == typeof(AndroidJavaObject) || typeof(T) == typeof(AndroidJavaClass))
			{
				return (T)(object)(typeof(T) == typeof(AndroidJavaClass) ? new AndroidJavaClass(member, true) : new AndroidJavaObject(member, true));
			}
			return default(T);
		}

		public void Call(string methodName, params object[] args) => Result<object>(methodName + "(" + Args(args) + ")", methodName);
		public T Call<T>(string methodName, params object[] args) => Result<T>(methodName + "(" + Args(args) + ")", methodName);
		public void CallStatic(string methodName, params object[] args) => Result<object>(methodName + "(" + Args(args) + ")", methodName);
		public T CallStatic<T>(string methodName, params object[] args) => Result<T>(methodName + "(" + Args(args) + ")", methodName);
		public T Get<T>(string fieldName) => Result<T>(fieldName, fieldName);
		public T GetStatic<T>(string fieldName) => Result<T>(fieldName, fieldName);
		public void Set<T>(string fieldName, T value) => Result<object>(fieldName + " = " + Args(new object[] { value }), fieldName);
		public void SetStatic<T>(string fieldName, T value) => Result<object>(fieldName + " = " + Args(new object[] { value }), fieldName);

		/// <summary>
		/// Nothing is released here; Unity frees the Java reference.
		/// </summary>
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className, true) { }
		internal AndroidJavaClass(string className, bool quiet) : base(className, true) { }
	}

	// Java calls into the proxy land on the C# method of the same name (private ones too).
	public class AndroidJavaProxy
	{
		public readonly string javaInterface;

		public AndroidJavaProxy(string javaInterface)
		{
			this.javaInterface = javaInterface;
		}

		public virtual object Invoke(string methodName, object[] args)
		{
			MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			// A method that is not found gives null here; Unity throws instead.
			return m?.Invoke(this, args);
		}
	}

	public static class AndroidJNI
	{
		public static IntPtr FindClass(string name)
		{
			EngineHost.Print("[java] AndroidJNI.FindClass(\"" + name + "\")");
			return IntPtr.Zero;
		}

		public static IntPtr GetStaticFieldID(IntPtr clazz, string name, string sig)
		{
			EngineHost.Print("[java] AndroidJNI.GetStaticFieldID(\"" + name + "\", \"" + sig + "\")");
			return IntPtr.Zero;
		}

		public static int GetStaticIntField(IntPtr clazz, IntPtr fieldID)
		{
			EngineHost.Print("[java] AndroidJNI.GetStaticIntField() = 0");
			return 0;
		}
	}
}
