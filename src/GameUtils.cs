using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using FairyGUI;
using UnityEngine;

/// <summary>
/// Shared helpers: server time, text formatting, world-map locations, name checks and model
/// set-up.
/// Server time is local time plus data.Data.Inst.TimeOffset (seconds), which the login and
/// heartbeat replies set from the timestamp the client sent. The world map is 1000 x 1000 cells,
/// x and y from 1, stored as xy = (x - 1) * 1000 + (y - 1).
/// </summary>
public static class GameUtils
{
    private const int MAP_SIZE = 1000;
    /// <summary>
    /// World units per map cell; the x axis runs mirrored from 5000, the z axis from -5000, as
    /// WorldSceneLogic.GetLocation reads positions back.
    /// </summary>
    private const float CELL_SIZE = 10f;
    private const float MAP_HALF = 5000f;
    private const int MAX_PARTICLES = 50;
    private const string ELLIPSIS = "...";

    private static readonly DateTime EPOCH = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
    private static readonly CultureInfo NUMBER_CULTURE = CultureInfo.InvariantCulture;
    /// <summary>
    /// Rich-text markup that a typed name must not carry into other players' screens.
    /// </summary>
    private const string ILLEGAL_CHARS = "<>[]";

    #region time

    /// <summary>
    /// Local time in unix seconds, without the server offset; sent as the login and heartbeat
    /// timestamp.
    /// </summary>
    public static long NowLocalWithoutTimeOffset()
    {
        return (long)(DateTime.UtcNow - EPOCH).TotalSeconds;
    }

    /// <summary>
    /// Server time in unix seconds.
    /// </summary>
    public static int NowUTC()
    {
        return (int)(NowLocalWithoutTimeOffset() + data.Data.Inst.TimeOffset);
    }

    /// <summary>
    /// Server time in unix milliseconds.
    /// </summary>
    public static long NowMillUTC()
    {
        return (long)(DateTime.UtcNow - EPOCH).TotalMilliseconds + data.Data.Inst.TimeOffset * 1000L;
    }

    private static DateTime _serverNow()
    {
        return EPOCH.AddSeconds(NowUTC());
    }

    /// <summary>
    /// Server clock for the main screen, e.g. "08:05:09".
    /// </summary>
    public static string ServerTimeUTC()
    {
        return _serverNow().ToString("HH:mm:ss", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The server's UTC day, e.g. "2024-05-31"; compared with the day strings the server stores
    /// (signDay, refreshDay, ...), so both sides must write days this way.
    /// </summary>
    public static string TodayUTC()
    {
        return _serverNow().ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Seconds until the next UTC day starts on the server.
    /// </summary>
    public static int LeftTimeToTomorrow()
    {
        return 86400 - NowUTC() % 86400;
    }

    #endregion

    #region formatting

    public static string FormatStr(string format, params object[] args)
    {
        // tips without values (NpcGuilderView) pass null: the text stands as it is
        return args == null ? format : string.Format(format, args);
    }

    /// <summary>
    /// Fills "{0}", "{1}", ... of a config text with the given values. Unlike FormatStr it leaves
    /// placeholders without a value as they are and takes extra values without complaint.
    /// </summary>
    public static string ReplacePlaceholder(string text, params object[] args)
    {
        if (string.IsNullOrEmpty(text) || args == null)
        {
            return text;
        }
        for (int i = 0; i < args.Length; i++)
        {
            text = text.Replace("{" + i + "}", Convert.ToString(args[i], NUMBER_CULTURE));
        }
        return text;
    }

    /// <summary>
    /// 1234567 gives "1,234,567".
    /// </summary>
    public static string FormatThousandNumber(long value)
    {
        return value.ToString("#,##0", NUMBER_CULTURE);
    }

    /// <summary>
    /// Up to two decimals: 1234.5 gives "1,234.5".
    /// </summary>
    public static string FormatThousandNumber(float value)
    {
        return value.ToString("#,##0.##", NUMBER_CULTURE);
    }

    /// <summary>
    /// Short form for labels: below 10,000 the full number ("9,999"), then K, M and B with one
    /// decimal cut off, not rounded up ("12.3K" for 12,399). The full number is shown on tap
    /// (UINumberLabel).
    /// </summary>
    public static string FormatNumber(long value)
    {
        long abs = Math.Abs(value);
        if (abs < 10000)
        {
            return FormatThousandNumber(value);
        }
        string sign = value < 0 ? "-" : string.Empty;
        if (abs < 1000000L)
        {
            return sign + _shortNumber(abs, 1000L) + "K";
        }
        if (abs < 1000000000L)
        {
            return sign + _shortNumber(abs, 1000000L) + "M";
        }
        return sign + _shortNumber(abs, 1000000000L) + "B";
    }

    public static string FormatNumber(float value)
    {
        if (Math.Abs(value) < 10000f)
        {
            return FormatThousandNumber(value);
        }
        return FormatNumber((long)value);
    }

    private static string _shortNumber(long abs, long unit)
    {
        return (Math.Floor(abs * 10.0 / unit) / 10).ToString("0.#", NUMBER_CULTURE);
    }

    /// <summary>
    /// Countdown text: "01:02:03" under a day, "2d 01:02:03" from a day on; negative counts as 0.
    /// </summary>
    public static string FormatLeftTime(long seconds)
    {
        if (seconds < 0)
        {
            seconds = 0;
        }
        long days = seconds / 86400;
        string clock = string.Format("{0:00}:{1:00}:{2:00}", seconds % 86400 / 3600, seconds % 3600 / 60, seconds % 60);
        return days > 0 ? days + "d " + clock : clock;
    }

    /// <summary>
    /// A duration in words from the Common_day/hour/minute/seconds texts, zero parts left out,
    /// e.g. 1 day 2 hours; 0 gives 0 seconds.
    /// </summary>
    public static string FormatTimeStr(int seconds)
    {
        List<string> parts = new List<string>();
        if (seconds >= 86400)
        {
            parts.Add(Locale.Text(LocaleKey.Common_day, seconds / 86400));
        }
        if (seconds % 86400 >= 3600)
        {
            parts.Add(Locale.Text(LocaleKey.Common_hour, seconds % 86400 / 3600));
        }
        if (seconds % 3600 >= 60)
        {
            parts.Add(Locale.Text(LocaleKey.Common_minute, seconds % 3600 / 60));
        }
        if (seconds % 60 > 0 || parts.Count == 0)
        {
            parts.Add(Locale.Text(LocaleKey.Common_seconds, Math.Max(0, seconds % 60)));
        }
        return string.Join(" ", parts.ToArray());
    }

    /// <summary>
    /// Length of a city boost, written like any other duration.
    /// </summary>
    public static string FormatTimeInCityBuff(int seconds)
    {
        return FormatTimeStr(seconds);
    }

    /// <summary>
    /// How long ago a server time was, in its largest whole unit: "just now" under a minute, then
    /// minutes, hours or days, each singular or plural, wrapped in the Common_ago text.
    /// </summary>
    public static string FormatPastTime(long time)
    {
        long past = Math.Max(0, NowUTC() - time);
        if (past < 60)
        {
            return Locale.Text(LocaleKey.Common_timeNow);
        }
        string amount;
        if (past < 3600)
        {
            long mins = past / 60;
            amount = Locale.Text(mins == 1 ? LocaleKey.Common_timeMin : LocaleKey.Common_timeMins, mins);
        }
        else if (past < 86400)
        {
            long hours = past / 3600;
            amount = Locale.Text(hours == 1 ? LocaleKey.Common_timeHour : LocaleKey.Common_timeHours, hours);
        }
        else
        {
            long days = past / 86400;
            amount = Locale.Text(days == 1 ? LocaleKey.Common_timeDay : LocaleKey.Common_timeDays, days);
        }
        return Locale.Text(LocaleKey.Common_ago, amount);
    }

    private static DateTime _localTime(long time)
    {
        return EPOCH.AddSeconds(time).ToLocalTime();
    }

    /// <summary>
    /// A server time as the player's local date and time, e.g. "2024-05-31 20:15".
    /// </summary>
    public static string FormatDateTimeLocal(long time)
    {
        return _localTime(time).ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Chat time in local time: only the clock for messages of today, with the date otherwise.
    /// </summary>
    public static string FormatTimeInChat(long time)
    {
        DateTime local = _localTime(time);
        string format = local.Date == DateTime.Now.Date ? "HH:mm" : "MM-dd HH:mm";
        return local.ToString(format, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Store price with two decimals, e.g. 9.98.
    /// </summary>
    public static string FormatPriceNumber(float price)
    {
        return price.ToString("0.00", NUMBER_CULTURE);
    }

    /// <summary>
    /// The price as a percentage of the original (80 for 80 of 100), in the Common_discount text.
    /// </summary>
    public static string FormatDiscount(float percent)
    {
        return Locale.Text(LocaleKey.Common_discount, Mathf.RoundToInt(percent));
    }

    /// <summary>
    /// "[TAG]Name", or the name alone without a tag.
    /// </summary>
    public static string FormatTagAndName(string tag, string name)
    {
        return string.IsNullOrEmpty(tag) ? name : "[" + tag + "]" + name;
    }

    #endregion

    #region text width

    /// <summary>
    /// Estimated width of text at a font size: half the size for ASCII, the full size for other
    /// (CJK) characters.
    /// </summary>
    private static float _charWidth(char c, int fontSize)
    {
        return c < 0x80 ? fontSize * 0.5f : fontSize;
    }

    private static float _textWidth(string text, int fontSize)
    {
        float width = 0;
        foreach (char c in text)
        {
            width += _charWidth(c, fontSize);
        }
        return width;
    }

    /// <summary>
    /// How many leading characters of text fit into width.
    /// </summary>
    private static int _fitLength(string text, int fontSize, float width)
    {
        int n = 0;
        float used = 0;
        while (n < text.Length)
        {
            used += _charWidth(text[n], fontSize);
            if (used > width)
            {
                break;
            }
            n++;
        }
        return n;
    }

    /// <summary>
    /// Cuts text to fit a label width; with ellipsis a cut text ends in "..." inside that width.
    /// </summary>
    public static string CutoutTitleLength(string text, int fontSize, int width, bool ellipsis = true)
    {
        if (string.IsNullOrEmpty(text) || _textWidth(text, fontSize) <= width)
        {
            return text;
        }
        float room = width - (ellipsis ? _textWidth(ELLIPSIS, fontSize) : 0);
        return text.Substring(0, _fitLength(text, fontSize, room)) + (ellipsis ? ELLIPSIS : string.Empty);
    }

    /// <summary>
    /// Cuts consecutive parts of one line to fit a width together: parts that fit are kept whole,
    /// the part that overflows is cut and the rest dropped. With ellipsis, room for the "..." the
    /// caller appends is kept free.
    /// </summary>
    public static List<string> CutoutStringList(string[] parts, int fontSize, int width, bool ellipsis)
    {
        List<string> result = new List<string>();
        float total = 0;
        foreach (string part in parts)
        {
            total += _textWidth(part ?? string.Empty, fontSize);
        }
        if (total <= width)
        {
            result.AddRange(parts);
            return result;
        }
        float room = width - (ellipsis ? _textWidth(ELLIPSIS, fontSize) : 0);
        foreach (string part in parts)
        {
            string text = part ?? string.Empty;
            float partWidth = _textWidth(text, fontSize);
            if (partWidth <= room)
            {
                result.Add(text);
                room -= partWidth;
                continue;
            }
            int n = _fitLength(text, fontSize, room);
            if (n > 0)
            {
                result.Add(text.Substring(0, n));
            }
            break;
        }
        return result;
    }

    #endregion

    #region world map

    public static int EncodeLocation(int x, int y)
    {
        return (x - 1) * MAP_SIZE + (y - 1);
    }

    public static Vector2 DecodeLocation(int xy)
    {
        return new Vector2(xy / MAP_SIZE + 1, xy % MAP_SIZE + 1);
    }

    /// <summary>
    /// World position of a cell's centre; a 4-grid object (castle, monster) stands on the corner
    /// it shares with the cells one lower in x and in y.
    /// </summary>
    public static Vector3 Location2Point(int xy, bool fourGrid)
    {
        Vector2 pos = DecodeLocation(xy);
        float x = MAP_HALF - (pos.x - 1) * CELL_SIZE - CELL_SIZE / 2;
        float z = (pos.y - 1) * CELL_SIZE + CELL_SIZE / 2 - MAP_HALF;
        if (fourGrid)
        {
            x += CELL_SIZE / 2;
            z -= CELL_SIZE / 2;
        }
        return new Vector3(x, 0, z);
    }

    public static Vector3 Location2Point(int x, int y)
    {
        return Location2Point(EncodeLocation(x, y), false);
    }

    /// <summary>
    /// "X:12 Y:34".
    /// </summary>
    public static string xy2String(int xy)
    {
        Vector2 pos = DecodeLocation(xy);
        return string.Format("X:{0} Y:{1}", (int)pos.x, (int)pos.y);
    }

    /// <summary>
    /// "#1 X:12 Y:34", with the kingdom written as in the kingdom list.
    /// </summary>
    public static string xy2StringKingdom(string kingdom, int xy)
    {
        return "#" + kingdom + " " + xy2String(xy);
    }

    /// <summary>
    /// Straight distance between two cells, in cells.
    /// </summary>
    public static float CalcLineLength(int xy1, int xy2)
    {
        return Vector2.Distance(DecodeLocation(xy1), DecodeLocation(xy2));
    }

    #endregion

    #region speed

    /// <summary>
    /// Buffs add to speed, not to time: a job of t seconds has speed 1/t, and a +100% speed buff
    /// halves the time.
    /// </summary>
    public static float time2Speed(int time)
    {
        return time > 0 ? 1f / time : 0f;
    }

    /// <summary>
    /// Whole seconds for a speed, rounded up. A reciprocal within float precision (a millionth) of
    /// a whole number is that number, so an unbuffed time comes back unchanged.
    /// </summary>
    public static int speed2Time(float speed)
    {
        if (speed <= 0)
        {
            return 0;
        }
        double time = 1.0 / speed;
        double whole = Math.Round(time);
        return (int)(Math.Abs(time - whole) <= time * 1e-6 ? whole : Math.Ceiling(time));
    }

    #endregion

    #region checks

    /// <summary>
    /// A name, tag or message is valid when it has some non-blank text.
    /// </summary>
    public static bool IsValidName(this string s)
    {
        return !string.IsNullOrWhiteSpace(s);
    }

    /// <summary>
    /// Rejects typed text with control characters, emoji (surrogate pairs) or rich-text markup,
    /// showing the illegal-name hint on the box.
    /// </summary>
    public static bool IsLegal(GTextInput input, UI.components.UIInputBox box)
    {
        foreach (char c in input.text ?? string.Empty)
        {
            if (char.IsControl(c) || char.IsSurrogate(c) || ILLEGAL_CHARS.IndexOf(c) >= 0)
            {
                box.ShowWrong(Locale.Text(LocaleKey.ChangeName_illegal));
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// MD5 of a file's content, lower-case hex.
    /// </summary>
    public static string md5file(string path)
    {
        return CryptoUtils.Md5(File.ReadAllBytes(path));
    }

    #endregion

    #region models

    /// <summary>
    /// Binds the materials of a loaded model to this build's shaders of the same name. A model
    /// shown through a stencil-clipped UI wrapper gets its own material copies, so the clipping
    /// set on them does not reach the shared prefab materials.
    /// </summary>
    public static void ChangeShader(GameObject go, bool isStencil = false)
    {
        foreach (Renderer renderer in go.GetComponentsInChildren<Renderer>())
        {
            foreach (Material material in isStencil ? renderer.materials : renderer.sharedMaterials)
            {
                if (material != null && material.shader != null)
                {
                    Shader shader = Shader.Find(material.shader.name);
                    if (shader != null)
                    {
                        material.shader = shader;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Caps every particle system of a model, so a city full of building effects stays light.
    /// </summary>
    public static void LimitParticleNum(GameObject go)
    {
        foreach (ParticleSystem ps in go.GetComponentsInChildren<ParticleSystem>())
        {
            ParticleSystem.MainModule main = ps.main;
            main.maxParticles = Mathf.Min(main.maxParticles, MAX_PARTICLES);
        }
    }

    #endregion
}
