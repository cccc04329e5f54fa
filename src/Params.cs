/*
 * Dictionary from string keys to boxed values. Its typed getters return the type's default for a
 * missing key, and a pair-wise constructor and chaining Add let argument bags be built inline.
 */
using System;
using System.Collections.Generic;
// 封装一些简便的取参数方法
public class Params : Dictionary<string, object>
{
    public Params()
    {
    }

    public Params(IDictionary<string, object> src) : base(src)
    {
    }

    // 按 key, value, key, value ... 的顺序传入
    public Params(params object[] keyValues)
    {
        // Elements are read as key, value pairs. An odd trailing element is ignored, a non-string
        // key throws on the cast, and a repeated key throws from Dictionary.Add.
        for (int i = 0; i + 1 < keyValues.Length; i += 2)
        {
            base.Add((string) keyValues[i], keyValues[i + 1]);
        }
    }

    // 返回自身, 可以连续调用
    public new Params Add(string key, object value)
    {
        base.Add(key, value);
        return this;
    }

    public string GetString(string key)
    {
        object value;
        if (TryGetValue(key, out value))
        {
            return (string) value;
        }

        return string.Empty;
    }

    public int GetInt(string key)
    {
        object value;
        if (TryGetValue(key, out value))
        {
            // Unboxing needs the exact stored type, so a stored int read through GetLong or
            // GetFloat throws InvalidCastException instead of converting.
            return (int) value;
        }

        return 0;
    }

    public short GetShort(string key)
    {
        object value;
        if (TryGetValue(key, out value))
        {
            return (short) value;
        }

        return 0;
    }

    public long GetLong(string key)
    {
        object value;
        if (TryGetValue(key, out value))
        {
            return (long) value;
        }

        return 0L;
    }

    public float GetFloat(string key)
    {
        object value;
        if (TryGetValue(key, out value))
        {
            return (float) value;
        }

        return 0.0f;
    }

    public bool GetBool(string key)
    {
        object value;
        if (TryGetValue(key, out value))
        {
            return (bool) value;
        }

        return false;
    }

    public object GetObject(string key)
    {
        object value;
        if (TryGetValue(key, out value))
        {
            return value;
        }

        return null;
    }

    //当返回值为null的时候, 会自动创建一个对象返回(和原版逻辑相同)
    public T GetObjectNotNull<T>(string key) where T:new()
    {
        object value;
        if (TryGetValue(key, out value))
        {
            // Only a missing key yields new T(); a key stored with a null value returns null for a
            // reference type.
            return (T)value;
        }
        return new T();
    }

    //当值是引用对象的时候我们直接使用此方法转换( 如果对象为nil 此方法会返回nil )
    public T GetObject<T>(string key) where T:new()
    {
        object value;
        if (TryGetValue(key, out value))
        {
            return (T) value;
        }

        // A missing key gives default(T), which is null for classes; the new() constraint plays no
        // part here.
        return default(T);
    }

    public Action GetAction(string key)
    {
        object value;
        if (TryGetValue(key, out value))
        {
            return (Action) value;
        }

        return null;
    }
}
