using System;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>
    /// What may be done with a department's rosters; OutputYes allows printing and tool tips.
    /// </summary>
    [Flags]
    public enum DienstplanArtenPermission
    {
        None = 0,
        OutputYes = 1
    }
}
