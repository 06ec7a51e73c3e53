/*
 * XML-serialized settings registered by SettingsInfo as "OrderValidation" under "MailSettings".
 * They add two boolean options about attaching the order to ValidationSettingsBase.
 */
using Jalbeno.DataClasses.AttributeClasses;
using Jalbeno.Order.Properties;
using Jalbeno.Framework.Localization;
using System.Xml.Serialization;
using Jalbeno.Core.Interfaces;

namespace Jalbeno.Order
{
    [SettingsInfo("OrderValidation", "MailSettings")]
    [XmlRoot]
    public class OrderValidationSettings : ValidationSettingsBase
    {
        public bool OrderAsAttachmentToNextForDepartment { get; set; }

        public bool OrderAsAttachmentToCreator { get; set; }
    }
}
