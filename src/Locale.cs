/// <summary>
/// Texts of the LocaleText config table, looked up by key; a literal "\n" in the text becomes a
/// newline and arguments fill its {0}-style placeholders.
/// </summary>
public static class Locale
{
    public static string Text(LocaleKey key, params object[] args)
    {
        string text = config.Config.Inst.LocaleTextHash[key.ToString()].Text.Replace("\\n", "\n");
        if (args.Length > 0)
        {
            return GameUtils.FormatStr(text, args);
        }
        return text;
    }
}
