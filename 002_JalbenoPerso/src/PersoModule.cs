/*
 * Module that the module initializer resolves and calls. RegisterTypes adds four duty roster
 * validation rules, each under its ValidationRuleId key, so that a rule can be resolved by the id
 * stored in a policy setting. It also registers one release service that is shared for the
 * container's lifetime. OnInitialized adds nothing further.
 */
using Jalbeno.DataClasses.Perso.DutyRosterPolicies;
using Jalbeno.DataClasses.Perso.DutyRosterRelease;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Composite.Ioc;
using Jalbeno.Framework.Composite.Modularity;
using Jalbeno.Perso.DutyRosterRelease;
using Jalbeno.Perso.EinsatzPlan.DutyRosterPolicies;

namespace Jalbeno.Perso
{
    /// <summary>
    /// Registers the roster policies by the ids the departments' policy settings name them with, and the
    /// roster release service.
    /// </summary>
    [JalbenoProduct(JalbenoProduct.Perso)]
    public class PersoModule : IModule
    {
        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            containerRegistry.Register<IDutyRosterEntryValidationRule, AccountValueValidationRule>(AccountValueValidationRule.ValidationRuleId);
            containerRegistry.Register<IDutyRosterEntryValidationRule, DutyRosterSumValueValidationRule>(DutyRosterSumValueValidationRule.ValidationRuleId);
            containerRegistry.Register<IDutyRosterEntryValidationRule, DutyRosterShiftInDefaultPeriodValueValidationRule>(DutyRosterShiftInDefaultPeriodValueValidationRule.ValidationRuleId);
            containerRegistry.Register<IDutyRosterEntryValidationRule, BonusValueValidationRule>(BonusValueValidationRule.ValidationRuleId);
            // Singleton: every resolve of IDutyRosterReleaseService returns the same
            // DutyRosterReleaseService instance.
            containerRegistry.RegisterSingleton<IDutyRosterReleaseService, DutyRosterReleaseService>();
        }

        /// <summary>
        /// The initializer calls this right after RegisterTypes; there is nothing left to do here.
        /// </summary>
        public void OnInitialized(IContainerProvider containerProvider)
        {
        }
    }
}
