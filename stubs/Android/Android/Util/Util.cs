// Stand-in for Mono.Android's Android.Util: attribute sets, display metrics, typed values, log, sparse arrays.
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Android.Util
{
    public interface IAttributeSet : IJavaObject
    {
        int AttributeCount { get; }
        string GetAttributeName(int index);
        string GetAttributeValue(int index);
        string GetAttributeValue(string ns, string name);
        bool GetAttributeBooleanValue(string ns, string name, bool defaultValue);
        int GetAttributeIntValue(string ns, string name, int defaultValue);
        float GetAttributeFloatValue(string ns, string name, float defaultValue);
        int GetAttributeResourceValue(string ns, string name, int defaultValue);
        string IdAttribute { get; }
        int StyleAttribute { get; }
    }

    public enum ComplexUnitType { Px = 0, Dip = 1, Sp = 2, Pt = 3, In = 4, Mm = 5 }

    public class DisplayMetrics : Java.Lang.Object
    {
        public float Density { get; set; } = 3f;
        public DisplayMetricsDensity DensityDpi { get; set; } = DisplayMetricsDensity.Xxhigh;
        public float ScaledDensity { get; set; } = 3f;
        public int WidthPixels { get; set; } = 1080;
        public int HeightPixels { get; set; } = 1920;
        public float Xdpi { get; set; } = 480f;
        public float Ydpi { get; set; } = 480f;
        public void SetTo(DisplayMetrics o) { Density = o.Density; DensityDpi = o.DensityDpi; ScaledDensity = o.ScaledDensity; WidthPixels = o.WidthPixels; HeightPixels = o.HeightPixels; Xdpi = o.Xdpi; Ydpi = o.Ydpi; }
    }

    public enum DisplayMetricsDensity { Low = 120, Medium = 160, Tv = 213, High = 240, Xhigh = 320, Xxhigh = 480, Xxxhigh = 640 }

    public class TypedValue : Java.Lang.Object
    {
        public int Data { get; set; }
        public int ResourceId { get; set; }
        public int Type { get; set; }
        public string String { get; set; }
        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics) => unit switch
        {
            ComplexUnitType.Dip => value * metrics.Density,
            ComplexUnitType.Sp => value * metrics.ScaledDensity,
            ComplexUnitType.Pt => value * metrics.Xdpi / 72f,
            ComplexUnitType.In => value * metrics.Xdpi,
            ComplexUnitType.Mm => value * metrics.Xdpi / 25.4f,
            _ => value,
        };
        public static int ComplexToDimensionPixelSize(int data, DisplayMetrics metrics) => (int)Math.Round(ComplexToDimension(data, metrics));
        public static float ComplexToDimension(int data, DisplayMetrics metrics) => ApplyDimension((ComplexUnitType)(data & 15), ComplexToFloat(data), metrics);
        public static float ComplexToFloat(int c) => (c & unchecked((int)0xffffff00)) * new[] { 1f / 256, 1f / 32768, 1f / 8388608, 1f / 2147483648 }[(c >> 4) & 3];
    }

    public static class Log
    {
        public static int Debug(string tag, string msg) => Write("D", tag, msg);
        public static int Info(string tag, string msg) => Write("I", tag, msg);
        public static int Warn(string tag, string msg) => Write("W", tag, msg);
        public static int Error(string tag, string msg) => Write("E", tag, msg);
        public static int Error(string tag, Java.Lang.Throwable tr, string msg) => Write("E", tag, msg + " " + tr);
        public static int Debug(string tag, string format, params object[] args) => Write("D", tag, string.Format(format, args));
        public static int Error(string tag, string format, params object[] args) => Write("E", tag, string.Format(format, args));
        public static int Info(string tag, string format, params object[] args) => Write("I", tag, string.Format(format, args));
        public static int Warn(string tag, string format, params object[] args) => Write("W", tag, string.Format(format, args));
        static int Write(string level, string tag, string msg) { System.Diagnostics.Debug.WriteLine(level + "/" + tag + ": " + msg); return msg?.Length ?? 0; }
    }

    public class SparseArray<E> : Java.Lang.Object
    {
        readonly SortedDictionary<int, E> map = new SortedDictionary<int, E>();
        public int Size() => map.Count;
        public E Get(int key) => map.TryGetValue(key, out var v) ? v : default;
        public E Get(int key, E def) => map.TryGetValue(key, out var v) ? v : def;
        public void Put(int key, E value) => map[key] = value;
        public void Append(int key, E value) => map[key] = value;
        public void Remove(int key) => map.Remove(key);
        public void Delete(int key) => map.Remove(key);
        public void Clear() => map.Clear();
        public int KeyAt(int index) { int i = 0; foreach (var k in map.Keys) if (i++ == index) return k; throw new IndexOutOfRangeException(); }
    }


    public class Size : Java.Lang.Object
    {
        public Size(int width, int height) { Width = width; Height = height; }
        public int Width { get; }
        public int Height { get; }
    }
}
