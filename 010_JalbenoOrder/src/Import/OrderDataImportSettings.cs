/*
 * Adds nothing to MappedFieldDataImportSettings; XmlInclude lets XML serialization handle
 * NumberValueParameter instances.
 */
using System.Xml.Serialization;
using Jalbeno.Core.Import;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Order.Import
{
    [XmlRoot]
    [XmlInclude(typeof(NumberValueParameter))]
    public class OrderDataImportSettings : MappedFieldDataImportSettings
    {
    }
}
