using System.Collections.Generic;
using Jalbeno.Core.Commands;
using Jalbeno.Framework.Composite.Regions;

namespace Jalbeno.Core.Interfaces
{
    public interface IViewService
    {
        void Register(ViewConfiguration viewConfiguration);

        /// <summary>
        /// Shows the registered view in the document region; a single-instance view that is open is activated.
        /// </summary>
        IView ShowView(string viewId, IDictionary<string, object> parameters = null);

        /// <summary>
        /// Closes the view unless it refuses; force closes it without asking. Returns whether it closed.
        /// </summary>
        bool CloseView(IView view, bool force);
    }

    /// <summary>
    /// Tax rates.
    /// </summary>
    public interface ITaxService
    {
        /// <summary>
        /// The rate in percent of the tax valid on the date; 0 when none is.
        /// </summary>
        float GetTaxValue(Jalbeno.DataClasses.Global.ts_DataTaxes.TaxType taxType, System.DateTime date);
    }

    /// <summary>
    /// Sends mails.
    /// </summary>
    public interface IMailerService
    {
        /// <summary>
        /// Sends a mail with the attachments to each person that has a mail address.
        /// </summary>
        void SendMailTo(System.Collections.Generic.IEnumerable<Jalbeno.DataClasses.Personal.ts_DataPerson> persons, string subject = null, string body = null,
            System.Collections.Generic.IEnumerable<Jalbeno.Framework.Mail.AttachmentInfo> attachments = null);

        void SendMailTo(string recipient, string subject = null, string body = null, Jalbeno.Framework.Mail.AttachmentInfo attachment = null);
    }

    /// <summary>
    /// Absences of persons.
    /// </summary>
    public interface IAbsenteeismService
    {
    }
}
