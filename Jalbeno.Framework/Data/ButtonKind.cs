namespace Jalbeno.Framework.Data
{
    /// <summary>
    /// What an editor button does with the edited data; kept in the button's Tag.
    /// </summary>
    public enum ButtonKind
    {
        New,
        Edit,
        Delete,
        Settings
    }
}
