using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The prebuilt computer specs, loaded from Resources/PreBuilds.csv (root,wallpaper).
/// </summary>
public static class CareerDesc
{
    public static List<PreBuildSpec> GetPreBuildFromRoot(string root)
    {
        return PartsDatabase.CsvRows("PreBuilds").Where(row => row[0] == root)
            .Select(row => new PreBuildSpec { m_wallpaper = row[1] }).ToList();
    }
}
