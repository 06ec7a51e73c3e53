using System;

namespace Jalbeno.DataClasses.Security
{
    /// <summary>
    /// What a user group of the contracts module may see of the contracts (ts_DataUserGroup.OptionsFlag).
    /// </summary>
    [Flags]
    public enum ContractDataPermissions
    {
        None = 0,
        Costs = 1,
        Bonus = 2
    }
}
