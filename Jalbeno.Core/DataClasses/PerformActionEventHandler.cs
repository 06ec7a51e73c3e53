namespace Jalbeno.DataClasses
{
    /// <summary>
    /// Carries out an action on the data; false when it was not done.
    /// </summary>
    public delegate bool PerformActionEventHandler<T>(object sender, PerformActionEventArgs<T> e);
}
