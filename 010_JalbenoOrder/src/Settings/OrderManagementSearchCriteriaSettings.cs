/*
 * Persists the order management search state as XML: a search mode, a list of named saved filters
 * and a filter name. SerializableOrderFilter flattens the domain OrderFilter into ids and plain
 * values through GeSerializableOrderFilter. GetOrderFilter reverses this, loading each referenced
 * entity from the ts_evt caches, except budgets, which are built as a new collection on the
 * current connection. The ShouldSerialize methods keep null values out of the XML, so those fields
 * read back as null. Filters compare and hash by FilterName alone, so two filters with the same
 * name but different criteria count as equal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.AttributeClasses;
using Jalbeno.DataClasses.Budget;
using Jalbeno.DataClasses.CostManagement;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Order.Settings
{
    [SettingsInfo("OrderManagementSearchCriteriaSettings", "General")]
    [XmlRoot]
    public class OrderManagementSearchCriteriaSettings
    {
        /// <summary>
        /// Starts with an empty filter list, so callers can add saved filters without a null check.
        /// </summary>
        public OrderManagementSearchCriteriaSettings()
        {
            OrderFilterList = new List<SerializableOrderFilter>();
        }

        /// <summary>
        /// Maps the old flag onto SearchMode. Reading returns true for any mode except NoSearch.
        /// Writing true sets FullSearch and writing false sets NoSearch, so any other mode is
        /// replaced with FullSearch if true is read and written back.
        /// </summary>
        [Obsolete("Use SearchMode instead")]
        public bool ShowAdvancedSearch 
		{ 
			get => SearchMode != tsSearchMode.NoSearch;
			set => SearchMode = value ? tsSearchMode.FullSearch : tsSearchMode.NoSearch; 
		}

        public tsSearchMode SearchMode { get; set; }

        public List<SerializableOrderFilter> OrderFilterList { get; set; }

        public string OrderFilterName { get; set; }
    }

    /// <summary>
    /// Stores a saved search as primary keys and plain values instead of entity objects, so it can
    /// be written to XML and resolved again later.
    /// </summary>
    [XmlRoot]
    public class SerializableOrderFilter
    {
        public string FilterName { get; set; }

        [CanBeNull]
        public List<int> OwnerGroupIds { get; set; }

        /// <summary>
        /// XmlSerializer calls ShouldSerialize methods by name. Only a null list is omitted; an
        /// empty list is still written and reads back as an empty list.
        /// </summary>
        public bool ShouldSerializeOwnerGroupIds() => OwnerGroupIds != null;

        [CanBeNull]
        public List<int> OrderApprovalStatusIds { get; set; }

        public bool ShouldSerializeOrderApprovalStatusIds() => OrderApprovalStatusIds != null;

        [CanBeNull]
        public List<int> BudgetIds { get; set; }

        public bool ShouldSerializeBudgetIds() => BudgetIds != null;

        [CanBeNull]
        public int? SupplierId { get; set; }

        /// <summary>
        /// Nullable ids are written only when set, so a missing element means no value and reads
        /// back as null.
        /// </summary>
        public bool ShouldSerializeSupplierId() => SupplierId.HasValue;

        [CanBeNull]
        public Zeitraum? Period { get; set; }

        public bool ShouldSerializePeriod() => Period.HasValue;

        public bool TextSearchInPositions { get; set; }

        [CanBeNull]
        public int? CreatorId { get; set; }

        public bool ShouldSerializeCreatorId() => CreatorId.HasValue;

        [CanBeNull]
        public string Subject { get; set; }

        /// <summary>
        /// An empty string is omitted like null, so "" reads back as null after a round trip.
        /// </summary>
        public bool ShouldSerializeSubject() => !string.IsNullOrEmpty(Subject);

        [CanBeNull]
        public string OrderNo { get; set; }

        public bool ShouldSerializeOrderNo() => !string.IsNullOrEmpty(OrderNo);

        [CanBeNull]
        public List<int> CostTypeIds { get; set; }

        public bool ShouldSerializeCostTypeIds() => CostTypeIds != null;

        [CanBeNull]
        public List<int> CostCenterIds { get; set; }

        public bool ShouldSerializeCostCenterIds() => CostCenterIds != null;

        [CanBeNull]
        public List<int> CostUnitIds { get; set; }

        [CanBeNull]
        public int? BudgetItemId { get; set; }

        public bool ShouldSerializeBudgetItemId() => BudgetItemId.HasValue;

        [CanBeNull]
        public int? TravelerId { get; set; }

        public bool ShouldSerializeTravelerId() => TravelerId.HasValue;

        /// <summary>
        /// Because null is omitted and true and false are both written, all three states of this
        /// flag survive a round trip.
        /// </summary>
        [CanBeNull]
        public bool? OnlyAccountancyPrinted { get; set; }

        public bool ShouldSerializeOnlyAccountancyPrinted() => OnlyAccountancyPrinted.HasValue;

        [CanBeNull]
        public int? DeliveryStatus { get; set; }

        public bool ShouldSerializeDeliveryStatus() => DeliveryStatus.HasValue;

        [CanBeNull]
        public int? PaymentStatus { get; set; }

        public bool ShouldSerializePaymentStatus() => PaymentStatus.HasValue;

        [CanBeNull]
        public string CashFundNumber { get; set; }

        public bool ShouldSerializeCashFundNumber() => !string.IsNullOrEmpty(CashFundNumber);

        public bool OnlyPublicFields { get; set; }

        public bool OnlyFromNonClosedBudgetPeriods { get; set; }

        /// <summary>
        /// Replaces each referenced entity with its primary key: suppliers and travelers by
        /// PersonId, the creator by UserID. Null collections and references become null. Approval
        /// statuses differ: an empty collection also becomes null, so zero statuses are not written
        /// and GetOrderFilter leaves OrderApprovalStatus null. Other empty collections become empty
        /// lists. Payment and delivery status become their type ids through null-conditional
        /// access.
        /// </summary>
        public static SerializableOrderFilter GeSerializableOrderFilter(DataClasses.Budget.OrderFilter filter, string name)
        {
            var serializableOrderFilter = new SerializableOrderFilter
            {
                FilterName = name,
                OwnerGroupIds = filter.OwnerGroups?.Select(og => og.OwnerGroupId).ToList(),
                OrderApprovalStatusIds = filter.OrderApprovalStatus?.Count > 0 ? filter.OrderApprovalStatus?.Select(oas => oas.OrderApprovalStatusId).ToList() : null,
                BudgetIds = filter.Budgets?.Select(b => b.BudgetId).ToList(),
                SupplierId = filter.Supplier != null ? filter.Supplier.PersonId : (int?)null,
                Period = filter.Period,
                TextSearchInPositions = filter.TextSearchInPositions,
                CreatorId = filter.Creator != null ? filter.Creator.UserID : (int?)null,
                Subject = filter.Subject,
                OrderNo = filter.OrderNo,
                CostTypeIds = filter.CostTypes?.Select(ct => ct.CostTypeId).ToList(),
                CostCenterIds = filter.CostCenters?.Select(cc => cc.CostCenterId).ToList(),
                CostUnitIds = filter.CostUnits?.Select(cc => cc.CostUnitId).ToList(),
                BudgetItemId = filter.BudgetItem != null ? filter.BudgetItem.BudgetItemId : (int?)null,
                TravelerId = filter.Traveler != null ? filter.Traveler.PersonId : (int?)null,
                CashFundNumber = filter.CashFundNumber,
                PaymentStatus = filter.PaymentStatus?.OrderPaymentStatusTypeId,
                DeliveryStatus = filter.DeliveryStatus?.OrderDeliveryStatusTypeID,
                OnlyAccountancyPrinted = filter.OnlyAccountancyPrinted,
                OnlyPublicFields = filter.OnlyPublicFields,
                OnlyFromNonClosedBudgetPeriods = filter.OnlyFromNonClosedBudgetPeriods,
            };


            return serializableOrderFilter;
        }

        /// <summary>
        /// Returns null for a null filter. Otherwise each id list or id is resolved through
        /// BasicCache or DataCache, and strings and flags are copied unchanged. A null id yields a
        /// null reference, matching what GeSerializableOrderFilter produced from a null entity.
        /// </summary>
        [CanBeNull]
        public static DataClasses.Budget.OrderFilter GetOrderFilter([CanBeNull] SerializableOrderFilter filter)
        {
            if (filter == null)
            {
                return null;
            }
            // Budgets are not read from a cache. The ids are joined with JoinIdString(-1) into a
            // BudgetFilter, and a new ts_DataBudget_C is created on ts_evt.aktConnection.
            var orderFilter = new DataClasses.Budget.OrderFilter
            {
                OwnerGroups = filter.OwnerGroupIds != null ? ts_evt.BasicCache.GetDataForPks<DataClasses.Security.ts_DataOwnerGroup>(ts_BasicData.ts_tab_owner_group, filter.OwnerGroupIds) : null,
                OrderApprovalStatus = filter.OrderApprovalStatusIds != null ? ts_evt.BasicCache.GetDataForPks<ts_DataOrderApprovalStatus>(ts_BasicData.ts_tab_OrderApprovalStatus, filter.OrderApprovalStatusIds) : null,
                Budgets = filter.BudgetIds != null ? new ts_DataBudget_C(ts_evt.aktConnection, new BudgetFilter(filter.BudgetIds.JoinIdString(-1))) : null,
                Supplier = filter.SupplierId.HasValue ? ts_evt.DataCache.GetDataByPK<DataClasses.Personal.ts_DataPerson_C, DataClasses.Personal.ts_DataPerson>(filter.SupplierId.Value) : null,
                Period = filter.Period,
                TextSearchInPositions = filter.TextSearchInPositions,
                Creator = filter.CreatorId.HasValue ? ts_evt.BasicCache.GetDataByPK<ts_DataUser>(ts_BasicData.ts_tab_users, filter.CreatorId.Value) : null,
                Subject = filter.Subject,
                OrderNo = filter.OrderNo,
                CostTypes = filter.CostTypeIds != null ? ts_evt.BasicCache.GetDataForPks<ts_DataCostTypes>(ts_BasicData.ts_tab_CostTypes, filter.CostTypeIds) : null,
                CostCenters = filter.CostCenterIds != null ? ts_evt.BasicCache.GetDataForPks<ts_DataCostCenter>(ts_BasicData.ts_tab_CostCenter, filter.CostCenterIds) : null,
                CostUnits = filter.CostUnitIds != null ? ts_evt.BasicCache.GetDataForPks<ts_DataCostUnit>(ts_BasicData.ts_tab_CostUnit, filter.CostUnitIds) : null,
                BudgetItem = filter.BudgetItemId != null ? ts_evt.BasicCache.GetDataByPK<ts_DataBudgetItem>(ts_BasicData.ts_tab_BudgetItem, filter.BudgetItemId) : null,
                Traveler = filter.TravelerId.HasValue ? ts_evt.DataCache.GetDataByPK<DataClasses.Personal.ts_DataPerson_C, DataClasses.Personal.ts_DataPerson>(filter.TravelerId.Value) : null,
                CashFundNumber = filter.CashFundNumber,
                PaymentStatus = filter.PaymentStatus.HasValue ? ts_evt.BasicCache.GetDataByPK<ts_DataOrderPaymentStatusType>(ts_BasicData.ts_tab_OrderPaymentStatusType,filter.PaymentStatus.Value) : null,
                DeliveryStatus = filter.DeliveryStatus.HasValue ? ts_evt.BasicCache.GetDataByPK<ts_DataOrderDeliveryStatusType>(ts_BasicData.ts_tab_OrderDeliveryStatusType,filter.DeliveryStatus.Value) : null, 
                OnlyAccountancyPrinted = filter.OnlyAccountancyPrinted,
                OnlyPublicFields = filter.OnlyPublicFields,
                OnlyFromNonClosedBudgetPeriods = filter.OnlyFromNonClosedBudgetPeriods
            };


            return orderFilter;
        }

        /// <summary>
        /// string.Equals is ordinal and case-sensitive: "Open" and "open" are different filters,
        /// and two filters with null names are equal.
        /// </summary>
        protected bool Equals(SerializableOrderFilter other)
        {
            return string.Equals(FilterName, other.FilterName);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // Requires the exact same runtime type, so an instance of a derived type never equals
            // a base instance.
            if (obj.GetType() != GetType())
            {
                return false;
            }
            return Equals((SerializableOrderFilter)obj);
        }

        public override int GetHashCode()
        {
            // Hashes only FilterName, matching Equals. A null name hashes to 0.
            return FilterName?.GetHashCode() ?? 0;
        }

        /// <summary>
        /// Resolves to the static object.Equals, which returns true for two nulls and false for one
        /// null before calling the overridden Equals.
        /// </summary>
        public static bool operator ==(SerializableOrderFilter left, SerializableOrderFilter right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(SerializableOrderFilter left, SerializableOrderFilter right)
        {
            return !Equals(left, right);
        }
    }
}
