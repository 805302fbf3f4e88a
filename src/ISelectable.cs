/// <summary>
/// Something that can be selected; Slot and CableInstance only record the flag.
/// </summary>
public interface ISelectable
{
    void SetSelected(bool selected, bool showBlocking);
}
