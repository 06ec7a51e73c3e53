/*
 * Ties the shared localized display-name attribute to this assembly's resource manager, so its
 * paths resolve against these resources.
 */
using Jalbeno.Contact.Forms.Properties;
using Jalbeno.Framework;

namespace Jalbeno.Contact.Forms;

public class LocalizedDisplayNameAttribute : LocalizedDisplayNameAttributeBase
{
    public LocalizedDisplayNameAttribute(string path) : base(path, Resources.ResourceManager)
    {
    }
}
