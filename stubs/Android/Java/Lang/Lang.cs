// Stand-in for Mono.Android's Java.Lang types (CharSequence, String, Runnable, Thread, boxes, exceptions) as plain .NET.
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Java.Lang
{
    public partial class Object
    {
        public Class Class => Class.FromType(GetType());
        public static implicit operator Object(string s) => s == null ? null : new String(s);
        public static implicit operator Object(int v) => new Integer(v);
        public static implicit operator Object(bool v) => new Boolean(v);
        public static explicit operator string(Object o) => o?.ToString();
        public static explicit operator int(Object o) => o is Integer i ? i.IntValue() : Convert.ToInt32(o?.ToString());
        public static explicit operator bool(Object o) => o is Boolean b ? b.BooleanValue() : bool.Parse(o?.ToString());
    }

    public interface ICharSequence : IJavaObject, IEnumerable<char>
    {
        char CharAt(int index);
        int Length();
        ICharSequence SubSequenceFormatted(int start, int end);
        string ToString();
    }


    public sealed class String : Object, ICharSequence, IComparable
    {
        readonly string value;
        public String() : this("") { }
        public String(string value) { this.value = value ?? ""; }
        public char CharAt(int index) => value[index];
        public int Length() => value.Length;
        public ICharSequence SubSequenceFormatted(int start, int end) => new String(value.Substring(start, end - start));
        public override string ToString() => value;
        public override bool Equals(object obj) => obj is String s ? s.value == value : obj is string t && t == value;
        public override int GetHashCode() => value.GetHashCode();
        public int CompareTo(Object obj) => string.CompareOrdinal(value, obj?.ToString());
        public IEnumerator<char> GetEnumerator() => value.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
        public static implicit operator String(string s) => s == null ? null : new String(s);
    }

    public interface IRunnable : IJavaObject
    {
        void Run();
    }

    public class Runnable : Object, IRunnable
    {
        readonly Action action;
        public Runnable() { }
        public Runnable(Action handler) { action = handler; }
        public virtual void Run() => action?.Invoke();
    }

    public class Thread : Object
    {
        public interface IUncaughtExceptionHandler : IJavaObject
        {
            void UncaughtException(Thread t, Throwable e);
        }
        readonly Action action;
        public Thread() { }
        public Thread(Action action) { this.action = action; }
        public Thread(IRunnable runnable) { action = runnable.Run; }
        public virtual void Run() => action?.Invoke();
        public void Start() => new System.Threading.Thread(Run) { IsBackground = true }.Start();
        public static void Sleep(long ms) => System.Threading.Thread.Sleep((int)ms);
        public static Thread CurrentThread() => new Thread();
    }

    public class Class : Object
    {
        public Type Type { get; }
        Class(Type t) { Type = t; }
        public static Class FromType(Type t) => new Class(t);
        public static Class ForName(string name)
        {
            foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
                foreach (var t in a.IsDynamic ? Type.EmptyTypes : Types(a))
                    if (string.Equals(t.FullName, name, StringComparison.OrdinalIgnoreCase) || RegisteredName(t) == name.Replace('.', '/'))
                        return new Class(t);
            throw new ClassNotFoundException(name);
        }
        static Type[] Types(System.Reflection.Assembly a)
        {
            try { return a.GetTypes(); } catch (System.Reflection.ReflectionTypeLoadException e) { return Array.FindAll(e.Types, t => t != null); } catch (System.Exception) { return Type.EmptyTypes; }
        }
        static string RegisteredName(Type t) => ((RegisterAttribute)Attribute.GetCustomAttribute(t, typeof(RegisterAttribute), false))?.Name;
        public string Name => RegisteredName(Type)?.Replace('/', '.') ?? Type.FullName;
        public ClassLoader ClassLoader => new ClassLoader();
        public Reflect.Field GetDeclaredField(string name)
        {
            const System.Reflection.BindingFlags all = System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.IgnoreCase;
            var m = (System.Reflection.MemberInfo)Type.GetField(name, all) ?? Type.GetProperty(name.Replace("_", ""), all);
            return m != null ? new Reflect.Field(m) : throw new NoSuchFieldException(name);
        }
        public override string ToString() => "class " + Name;
    }

    public class ClassLoader : Object { }

    public sealed class Integer : Object
    {
        readonly int v;
        public Integer(int value) { v = value; }
        public int IntValue() => v;
        public static Integer ValueOf(int value) => new Integer(value);
        public static int ParseInt(string s) => int.Parse(s);
        public override string ToString() => v.ToString();
        public override bool Equals(object o) => o is Integer i && i.v == v;
        public override int GetHashCode() => v;
    }

    public sealed class Boolean : Object
    {
        readonly bool v;
        public Boolean(bool value) { v = value; }
        public bool BooleanValue() => v;
        public override string ToString() => v ? "true" : "false";
        public override bool Equals(object o) => o is Boolean b && b.v == v;
        public override int GetHashCode() => v ? 1 : 0;
    }

    public static class JavaSystem
    {
        public static long CurrentTimeMillis() => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        public static void Exit(int status) => Environment.Exit(status);
        public static string GetProperty(string key) => null;
    }

    public static class Math
    {
        public static double Abs(double a) => System.Math.Abs(a);
        public static double Max(double a, double b) => System.Math.Max(a, b);
        public static double Min(double a, double b) => System.Math.Min(a, b);
        public static double Floor(double a) => System.Math.Floor(a);
    }

    public class RuntimeException : Exception
    {
        public RuntimeException() { }
        public RuntimeException(string message) : base(message) { }
    }

    public class IllegalArgumentException : RuntimeException
    {
        public IllegalArgumentException() { }
        public IllegalArgumentException(string message) : base(message) { }
    }

    public class IllegalStateException : RuntimeException
    {
        public IllegalStateException() { }
        public IllegalStateException(string message) : base(message) { }
    }

    public class ClassNotFoundException : Exception
    {
        public ClassNotFoundException(string message) : base(message) { }
    }
}

namespace Java.Lang
{
    public class IndexOutOfBoundsException : RuntimeException
    {
        public IndexOutOfBoundsException(string message) : base(message) { }
    }
}

namespace Java.Lang
{
    public class UnsupportedOperationException : RuntimeException
    {
        public UnsupportedOperationException() { }
        public UnsupportedOperationException(string message) : base(message) { }
    }
}

namespace Java.Lang
{
    public interface IComparable : IJavaObject
    {
        int CompareTo(Object o);
    }

    public sealed class StringBuilder : Object, ICharSequence
    {
        readonly System.Text.StringBuilder b = new System.Text.StringBuilder();
        public StringBuilder() { }
        public StringBuilder(string s) { b.Append(s); }
        public StringBuilder(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
        public StringBuilder Append(string s) { b.Append(s); return this; }
        public StringBuilder Append(Object o) { b.Append(o); return this; }
        public char CharAt(int index) => b[index];
        public int Length() => b.Length;
        public ICharSequence SubSequenceFormatted(int start, int end) => new String(b.ToString(start, end - start));
        public override string ToString() => b.ToString();
        public IEnumerator<char> GetEnumerator() => b.ToString().GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public sealed class Long : Object
    {
        readonly long v;
        public Long(long value) { v = value; }
        public Long(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
        public static Long ValueOf(long value) => new Long(value);
        public override string ToString() => v.ToString();
        public override bool Equals(object o) => o is Long l && l.v == v;
        public override int GetHashCode() => v.GetHashCode();
    }
}

namespace Java.Lang.Ref
{
    public class WeakReference : Java.Lang.Object
    {
        readonly System.WeakReference<Java.Lang.Object> target;
        public WeakReference(Java.Lang.Object referent) { target = new System.WeakReference<Java.Lang.Object>(referent); }
        public WeakReference(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
        public Java.Lang.Object Get() => target != null && target.TryGetTarget(out var t) ? t : null;
        public void Clear() => target?.SetTarget(null);
    }
}

namespace Java.Lang
{
    public partial class Object
    {
        public static implicit operator Object(Object[] value) => value == null ? null : new ArrayObject(value);
        sealed class ArrayObject : Object
        {
            public ArrayObject(Object[] items) { Items = items; }
            public Object[] Items { get; }
        }
    }

    public class ReflectiveOperationException : Exception { public ReflectiveOperationException(string message) : base(message) { } }
    public class NoSuchFieldException : ReflectiveOperationException { public NoSuchFieldException(string message) : base(message) { } }
}

namespace Java.Lang.Reflect
{
    public interface IInvocationHandler : IJavaObject
    {
        Java.Lang.Object Invoke(Java.Lang.Object proxy, Method method, Java.Lang.Object[] args);
    }

    public sealed class Method : Java.Lang.Object
    {
        internal Method(System.Reflection.MethodInfo m) { Info = m; }
        public System.Reflection.MethodInfo Info { get; }
        public string Name => Info.Name;
    }

    public sealed class Field : Java.Lang.Object
    {
        readonly System.Reflection.MemberInfo m;
        internal Field(System.Reflection.MemberInfo m) { this.m = m; }
        public string Name => m.Name;
        public bool Accessible { get; set; }
        public Java.Lang.Object Get(Java.Lang.Object obj) => (m is System.Reflection.FieldInfo f ? f.GetValue(obj) : ((System.Reflection.PropertyInfo)m).GetValue(obj)) as Java.Lang.Object;
        public void Set(Java.Lang.Object obj, Java.Lang.Object value)
        {
            if (m is System.Reflection.FieldInfo f) f.SetValue(obj, value); else ((System.Reflection.PropertyInfo)m).SetValue(obj, value);
        }
    }

    public static class Proxy
    {
        public static Java.Lang.Object NewProxyInstance(ClassLoader loader, Class[] interfaces, IInvocationHandler h) => (Java.Lang.Object)h;
    }
}
