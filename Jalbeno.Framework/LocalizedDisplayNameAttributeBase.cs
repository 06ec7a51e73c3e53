using System.ComponentModel;
using System.Resources;

namespace Jalbeno.Framework
{
    /// <summary>
    /// Display name read from a resource by its key, else the key itself.
    /// </summary>
    public class LocalizedDisplayNameAttributeBase : DisplayNameAttribute
    {
        private readonly ResourceManager m_resourceManager;

        public LocalizedDisplayNameAttributeBase(string path, ResourceManager resourceManager)
            : base(path)
        {
            m_resourceManager = resourceManager;
        }

        public override string DisplayName => m_resourceManager.GetString(DisplayNameValue) ?? DisplayNameValue;
    }
}
