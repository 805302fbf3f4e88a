/*
 * Helpers that localize a term, format cash and look up a part by its id.
 */
using System.Globalization;

public static class Extensions
{
    public static string Localized(this string term)
    {
        return I2.Loc.LocalizationManager.GetTranslation(term);
    }

    /// <summary>
    /// 1250 gives "$1,250".
    /// </summary>
    public static string ToCash(this int amount)
    {
        // Invariant N0 puts commas between thousands, so -1250 gives "$-1,250".
        return "$" + amount.ToString("N0", CultureInfo.InvariantCulture);
    }

    public static PartDesc GetPart(this string partId)
    {
        return PartsDatabase.GetPart(partId);
    }
}
