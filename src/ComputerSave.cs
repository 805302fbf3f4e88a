/// <summary>
/// A saved computer: its case part, its name and its software.
/// </summary>
public class ComputerSave
{
    public string caseID;
    public string m_name;
    public ComputerSoftware m_software = new ComputerSoftware();

    public string GetUIName()
    {
        return m_name;
    }

    public string GetUIDesc()
    {
        return caseID.GetPart().m_uiName;
    }

    public string GetUILongDesc()
    {
        return caseID.GetPart().m_uiLongSpec;
    }
}
