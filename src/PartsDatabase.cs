/*
 * Builds an id-to-part lookup from a CSV resource on the first GetPart call and serves every later
 * lookup from it. CsvRows is shared with other readers, such as CareerDesc's prebuilt rows.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The parts, loaded once from Resources/Parts.csv (id,name,shop name,long spec,category,price,one-time
/// purchase,icon).
/// </summary>
public static class PartsDatabase
{
    private static Dictionary<string, PartDesc> s_parts;

    public static PartDesc GetPart(string id)
    {
        if (s_parts == null)
        {
            // A repeated id, a non-numeric price or a row with fewer than eight fields throws
            // here; s_parts then stays null, so the next call parses again.
            s_parts = CsvRows("Parts").ToDictionary(row => row[0], row => new PartDesc
            {
                m_id = row[0],
                m_uiName = row[1],
                m_uiShopName = row[2],
                m_uiLongSpec = row[3],
                m_shopCategory = row[4],
                m_price = int.Parse(row[5]),
                m_oneTimePurchase = row[6] == "1",
                m_icon = row[7]
            });
        }
        // An unknown id gives null rather than throwing.
        return s_parts.TryGetValue(id, out PartDesc part) ? part : null;
    }

    public static Sprite GetProductIcon(PartDesc part)
    {
        return Resources.Load<Sprite>("Icons/" + part.m_icon);
    }

    /// <summary>
    /// The rows of a CSV in Resources, without its header line.
    /// </summary>
    public static IEnumerable<string[]> CsvRows(string resource)
    {
        // Splitting on '\n' and trimming '\r' accepts both line endings, so "a,b\r" becomes
        // ["a","b"]. Fields are not unquoted, so a comma inside a field splits it.
        return Resources.Load<TextAsset>(resource).text.Split('\n').Skip(1)
            .Where(line => line.Trim().Length > 0).Select(line => line.TrimEnd('\r').Split(','));
    }
}
