/// <summary>
/// Receives the action of a clicked dialog button.
/// </summary>
public interface IActionListener
{
    void doAction(EnumIActionListener action, object param = null);
}
