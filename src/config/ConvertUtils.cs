using System.Collections;
using System.Globalization;
using LitJson;

namespace config
{
    /// <summary>
    /// Null-safe readers for one key of a config row: a null row, a non-object row, a missing key
    /// or a null value all give the default instead of throwing.
    /// </summary>
    public static class ConvertUtils
    {
        private static JsonData _get(string key, JsonData data)
        {
            if (data == null || !data.IsObject || !((IDictionary)data).Contains(key))
            {
                return null;
            }
            return data[key];
        }

        /// <summary>
        /// Numbers and bools are given as their text; null when absent.
        /// </summary>
        public static string GetDictString(string key, JsonData data)
        {
            JsonData value = _get(key, data);
            if (value == null)
            {
                return null;
            }
            if (value.IsString)
            {
                return (string)value;
            }
            if (value.IsDouble)
            {
                return ((double)value).ToString(CultureInfo.InvariantCulture);
            }
            return value.ToString();
        }

        public static string GetDictStringNotNull(string key, JsonData data)
        {
            return GetDictString(key, data) ?? "";
        }

        /// <summary>
        /// Reads ints, longs, doubles (truncated), bools and numeric strings; null otherwise.
        /// </summary>
        public static int? GetDictInt(string key, JsonData data)
        {
            double? value = _number(_get(key, data));
            return value.HasValue ? (int?)(int)value.Value : null;
        }

        public static int GetDictIntNotNull(string key, JsonData data)
        {
            return GetDictInt(key, data) ?? 0;
        }

        public static float? GetDictFloat(string key, JsonData data)
        {
            double? value = _number(_get(key, data));
            return value.HasValue ? (float?)(float)value.Value : null;
        }

        public static float GetDictFloatNotNull(string key, JsonData data)
        {
            return GetDictFloat(key, data) ?? 0f;
        }

        public static int Clamp(int value, int min, int max)
        {
            return value < min ? min : (value > max ? max : value);
        }

        private static double? _number(JsonData value)
        {
            if (value == null)
            {
                return null;
            }
            if (value.IsInt)
            {
                return (int)value;
            }
            if (value.IsLong)
            {
                return (long)value;
            }
            if (value.IsDouble)
            {
                return (double)value;
            }
            if (value.IsBoolean)
            {
                return (bool)value ? 1 : 0;
            }
            double parsed;
            if (value.IsString && double.TryParse((string)value, NumberStyles.Float, CultureInfo.InvariantCulture, out parsed))
            {
                return parsed;
            }
            return null;
        }
    }
}
