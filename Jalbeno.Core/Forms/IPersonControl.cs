namespace Jalbeno.Core.Forms
{
    /// <summary>
    /// The person view that holds the person tabs.
    /// </summary>
    public interface IPersonControl
    {
    }
}
