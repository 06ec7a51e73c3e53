/*
 * Reads default cast entries that match a filter. Each set part of the filter adds one condition
 * to the query, and the rows come back ordered by group position. The stored connection serves
 * LoadPersons, while LoadRoles goes through each entry's Role property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataBasicCast_C : List<ts_DataBasicCast>
    {
        private readonly TsDBA m_connection;

        public ts_DataBasicCast_C(TsDBA connection, BasicCastFilter filter)
        {
            m_connection = connection;
            var query = new ts_DataQuery();
            // Single and list forms may both be set, and each one adds its own condition.
            if (filter.Production != null)
            {
                query.Add("productionid = {0}", filter.Production.ProductionId);
            }
            if (filter.Productions != null)
            {
                query.Add("productionid = ANY({0})", (object)ts_DataQuery.Ids(filter.Productions, p => p.ProductionId));
            }
            if (filter.Season != null)
            {
                query.Add("seasonid = {0}", filter.Season.SeasonId);
            }
            if (filter.Person != null)
            {
                query.Add("personid = {0}", filter.Person.PersonId);
            }
            if (filter.Persons != null)
            {
                query.Add("personid = ANY({0})", (object)ts_DataQuery.Ids(filter.Persons, p => p.PersonId));
            }
            if (filter.Roles != null)
            {
                query.Add("roleid = ANY({0})", (object)ts_DataQuery.Ids(filter.Roles, r => r.RoleId));
            }
            if (filter.OwnerGroups != null)
            {
                query.Add("ownergroupid = ANY({0})", (object)ts_DataQuery.Ids(filter.OwnerGroups, g => g.OwnerGroupId));
            }
            if (filter.OwnerGroup != null)
            {
                query.Add("ownergroupid = {0}", filter.OwnerGroup.OwnerGroupId);
            }
            if (filter.Period != null)
            {
                // Overlap test: a season counts when it starts on or before the period's end and
                // ends on or after its start; entries without a season always match. Both ends of
                // the period must be set, because .Value is read on them.
                query.Add("(seasonid is null or seasonid in (select seasonid from ts_season where startdate <= {0} and enddate >= {1}))", filter.Period.Value.End.Value, filter.Period.Value.Start.Value);
            }
            // A value of 0 or below sets no limit; 2 keeps position 1 and the first understudy.
            if (filter.UpToUnderstudyPosition > 0)
            {
                query.Add("groupposition <= {0}", filter.UpToUnderstudyPosition);
            }
            // OrderBy is stable, so entries with equal positions keep the order in which the query
            // returned them.
            AddRange(query.Load<ts_DataBasicCast>(connection).OrderBy(b => b.GroupPosition));
        }

        /// <summary>
        /// Reads the persons of all basic casts at once.
        /// </summary>
        /// <summary>
        /// Reads the roles of the entries.
        /// </summary>
        public void LoadRoles()
        {
            // Reads each entry's Role through the data cache and discards the result; only the
            // effect of that lookup remains.
            foreach (var basicCast in this)
            {
                _ = basicCast.Role;
            }
        }

        public void LoadPersons()
        {
            // Reads the persons of all entries in one query, using their distinct ids. The
            // returned list is not kept here.
            new ts_DataQuery().Add("personid = ANY({0})", (object)this.Select(b => b.PersonId).Distinct().ToArray()).Load<ts_DataPerson>(m_connection);
        }
    }
}
