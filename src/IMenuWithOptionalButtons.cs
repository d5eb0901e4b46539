/// <summary>
/// A window whose action buttons are hidden when a drag from it ends.
/// </summary>
public interface IMenuWithOptionalButtons
{
    void HideButtons();
}
