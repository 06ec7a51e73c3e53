/*
 * Holds an estimated fee for a role nobody is cast for, or for an owner group, with all its
 * amounts set from outside. GetValue adds only the fee, public social costs and agency costs
 * flags; no taxes are kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Budget;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Dispo.Cast
{
    /// <summary>
    /// The estimated fee of a role that no one is cast for, or of an owner group.
    /// </summary>
    public class NotCastedFeeItem : IFeeSelector
    {
        private readonly ts_DataOwnerGroup m_ownerGroup;

        public NotCastedFeeItem(ts_DataRole role)
        {
            Role = role;
        }

        /// <summary>
        /// With this constructor Role stays null, so the given owner group is the only link.
        /// </summary>
        public NotCastedFeeItem(ts_DataOwnerGroup ownerGroup)
        {
            m_ownerGroup = ownerGroup;
        }

        public ts_DataRole Role { get; }

        /// <summary>
        /// The owner group given to the constructor wins; otherwise the role's.
        /// </summary>
        public ts_DataOwnerGroup OwnerGroup => m_ownerGroup ?? Role?.OwnerGroup;

        public MaturityCostType CostType { get; set; }

        public ts_DataCostCenter CostCenter { get; set; }

        public double Fee { get; set; }

        public double AgencyCosts { get; set; }

        public double SocialCosts { get; set; }

        /// <summary>
        /// Example: Fee 1000, SocialCosts 200 and AgencyCosts 100 with FeeValue and AGenturKosten
        /// set give 1100.
        /// </summary>
        public double GetValue(FeeValuePart part)
        {
            double result = 0;
            if (part.HasFlag(FeeValuePart.FeeValue)) result += Fee;
            if (part.HasFlag(FeeValuePart.SemDirectOeffly)) result += SocialCosts;
            if (part.HasFlag(FeeValuePart.AGenturKosten)) result += AgencyCosts;
            return result;
        }
    }
}
