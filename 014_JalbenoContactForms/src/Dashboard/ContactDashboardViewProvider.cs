using Jalbeno.Core.Forms.Dashboard;

namespace Jalbeno.Contact.Forms.Dashboard
{
    /// <summary>
    /// Registered by the modules of TS_Contact.Forms; its own members come with the part of the program that holds it.
    /// </summary>
    public class ContactDashboardViewProvider : IDashboardViewProvider
    {
    }
}
