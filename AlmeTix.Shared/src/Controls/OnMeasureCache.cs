/*
 * Stores measurement results in a dictionary keyed by width and height. It also offers width-only
 * and height-only entry points. A width-only key stores a height of 0, and a height-only key
 * stores a width of 0. So a width-only entry for 100 and a full entry for (100, 0) share one key
 * and overwrite each other. Clear empties every entry at once.
 */
using System;
using System.Collections.Generic;

namespace AlmeTix.Shared.Controls;

public class OnMeasureCache<T> where T : class
{
    private readonly Dictionary<Dimensions, T> _results = new();

    public void CacheResult(double width, double height, T result)
    {
        var dimension = new Dimensions(width, height);
        _results[dimension] = result;
    }

    public void CacheResultForWidth(double width, T result)
    {
        var dimension = new Dimensions(width);
        _results[dimension] = result;
    }

    public void CacheResultForHeight(double height, T result)
    {
        var dimension = new Dimensions(height: height);
        _results[dimension] = result;
    }


    public bool TryGetResult(double width, double height, out T result)
    {
        var dimension = new Dimensions(width, height);
        return _results.TryGetValue(dimension, out result);
    }

    public bool TryGetResultForWidth(double width, out T result)
    {
        var dimension = new Dimensions(width);
        return _results.TryGetValue(dimension, out result);
    }

    public bool TryGetResultForHeight(double height, out T result)
    {
        var dimension = new Dimensions(height: height);
        return _results.TryGetValue(dimension, out result);
    }

    public void Clear()
    {
        _results.Clear();
    }

    /// <summary>
    /// Dictionary key that uses exact double equality, so 100.0 and 100.0000001 are different keys.
    /// Its hash combines both values, so equal keys always hash equally.
    /// </summary>
    private sealed class Dimensions
    {
        private readonly double _width;
        private readonly double _height;

        public Dimensions(double width = 0, double height = 0)
        {
            _width = width;
            _height = height;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(_width, _height);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as Dimensions);
        }

        private bool Equals(Dimensions other)
        {
            return other is not null && _width == other._width && _height == other._height;
        }
    }
}
