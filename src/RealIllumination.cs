/// <summary>
/// The scene's lighting; here it only keeps which lights and which computer it shows.
/// </summary>
public static class RealIllumination
{
    public static string[] s_keyCategories;
    public static ComputerSim s_computer;

    public static void ShowKeyCategories(string[] categories)
    {
        s_keyCategories = categories;
    }

    public static void ShowComputer(ComputerSim computer)
    {
        s_computer = computer;
    }
}
