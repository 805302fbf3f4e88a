/// <summary>
/// Implemented by Case, which only records whether blocking is shown.
/// </summary>
public interface IBlocker
{
    void ShowBlocking(bool show);
}
