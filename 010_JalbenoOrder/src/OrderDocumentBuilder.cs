/*
 * Builds one Aspose.Words document from a template and a list of orders, choosing the layout from
 * the template itself. CreateDocument opens the template once only to count "OrderDocument" merge
 * regions; if there is at least one, all orders are merged into a single copy of the template
 * through one converter. Otherwise each order is merged into its own copy of the template and
 * appended to an empty document as new sections. Both paths pair an order converter, which carries
 * the accountancy flag, with an image converter built from the persons in charge of the orders'
 * cost centers. Each path fetches its own template stream from the output service.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Jalbeno.Core.Attachments;
using Jalbeno.Core.Documents;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.FieldConverter.Converter.Contact;
using Jalbeno.DataClasses.Budget;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework.Aspose.Word;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Order
{
	public static class OrderDocumentBuilder
	{
		public static Aspose.Words.Document CreateDocument(bool accountancy,
		                                                   ts_DataTemplate template, IList<ts_DataOrder> orders,
		                                                   IPersonAttachmentToolsService personAttachmentToolsService,
		                                                   IDocumentOutputService dos)
		{
			Stream templateStream = dos.GetTemplateStream(template, true);

			// The probe document is only counted and then dropped. The build paths get their
			// template stream by calling the output service again.
			bool doesTemplateContainMergeFieldRegion = templateStream.CreateNewDocumentFromTemplate(false)
				.GetMergeRegionCount("OrderDocument") > 0;

			return doesTemplateContainMergeFieldRegion
				? BuildDocumentWithInlineOrders(accountancy, template, orders, personAttachmentToolsService, dos)
				: BuildDocumentWithOwnDocumentPerOrder(dos.GetTemplateStream(template, true), accountancy, orders, personAttachmentToolsService);
		}

		/// <summary>
		/// Merges every order separately against the full template and concatenates the results, so
		/// each order repeats the template's layout. An empty order list returns a document with no
		/// sections.
		/// </summary>
		private static Aspose.Words.Document BuildDocumentWithOwnDocumentPerOrder(Stream srcDoc, bool accountancy, 
																				  IList<ts_DataOrder> orders, IPersonAttachmentToolsService personAttachmentToolsService)
		{
            Aspose.Words.Document document = srcDoc.CreateNewDocumentFromTemplate(false);
			// Clearing the sections leaves an empty document that still holds the template's
			// styles. Appended order documents then supply all of the content.
			document.Sections.Clear();

			foreach( ts_DataOrder order in orders )
			{
                IConverter firstLevelConverter = GetOrderDocumentConverter(order, accountancy);
                // Images are resolved only for this order's person in charge, not for the whole
                // list.
                ImageFieldConverter<ts_DataPerson> imageConverter = new ImageFieldConverter<ts_DataPerson>(new[] {order.CostCenter.PersonInCharge}, new PersonImageGetter(personAttachmentToolsService));

                // A new document is created from the same stream for every order, so merges on one
                // order never touch another order's copy.
                Aspose.Words.Document srcPerOrderDocument = srcDoc.CreateNewDocumentFromTemplate(false);
			    
				IDictionary<string, Func<IConverter>> childConverter = firstLevelConverter.GetChildConverter();
				if (childConverter != null)
				{
					List<KeyValuePair<string, Func<IConverter>>> childConverterList = childConverter.ToList();
					// Child regions are merged only when the converter yields a first record. Each
					// child factory cc.Value() is invoked inside the merge, after MoveNext has
					// positioned the converter on the order.
					if( firstLevelConverter.MoveNext() )
					{
						for( int index = 0; index < childConverterList.Count; index++ )
						{
							KeyValuePair<string, Func<IConverter>> cc = childConverterList[index];
							// RemoveUnusedRegions is switched on only before the last child merge,
							// so earlier merges do not strip regions that later children still
							// need to fill. The flag stays set for the top-level merge below.
							if( index == childConverterList.Count - 1 )
							{
								srcPerOrderDocument.MailMerge.CleanupOptions |= Aspose.Words.MailMerging.MailMergeCleanupOptions.RemoveUnusedRegions;
							}
							srcPerOrderDocument.MailMergeWithRegions(cc.Key, () => new FieldConverterDataSource(cc.Value(), cc.Key, imageConverter));
						}
					}
				}
				// Rewinds the converter after the child merges advanced it, so the top-level merge
				// starts from the first record again.
				firstLevelConverter.Reset();

				srcPerOrderDocument.PerformMailMerge(
					new FieldConverterDataSource(firstLevelConverter, firstLevelConverter.FieldNamePrefix, imageConverter),
					new MailMergeHandler(new NoOpConverterFactory()));
				// With UseDestinationStyles, imported content uses the combined document's
				// definition wherever a style name exists in both.
				document.AppendDocument(srcPerOrderDocument, Aspose.Words.ImportFormatMode.UseDestinationStyles);
			}
			return document;
		}

        /// <summary>
        /// One converter over all orders feeds the template's merge regions, so the orders appear
        /// inline in a single copy of the template.
        /// </summary>
        private static Aspose.Words.Document BuildDocumentWithInlineOrders(bool accountancy, ts_DataTemplate template, 
        		IList<ts_DataOrder> orders,	IPersonAttachmentToolsService personAttachmentToolsService, IDocumentOutputService dos)
        {
            IConverter convert = GetOrderDocumentConverter(orders, accountancy);
            // This image converter covers the persons in charge of all orders, because the single
            // merge may render any of them.
            ImageFieldConverter<ts_DataPerson> imageConverter = new ImageFieldConverter<ts_DataPerson>(orders.Select(o => o.CostCenter.PersonInCharge), new PersonImageGetter(personAttachmentToolsService));
            return dos.GetTemplateStream(template, true).CreateMailMergeWithTablesDocument(convert.FieldNamePrefix, convert, new NoOpConverterFactory(), imageConverter, false);
        }

        /// <summary>
        /// convert method to get Order document converter
        /// </summary>
        private static IConverter GetOrderDocumentConverter(IEnumerable<ts_DataOrder> orders, bool accountancy = false)
        {
            return new OrderDocumentConverter(orders, accountancy);
        }

        /// <summary>
        /// convert method to get Order document converter
        /// </summary>
        private static IConverter GetOrderDocumentConverter(ts_DataOrder order, bool accountancy = false)
        {
            return new OrderDocumentConverter(order, accountancy);
        }
	}
}
