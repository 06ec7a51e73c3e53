using System.ComponentModel;
using System.Resources;

namespace Jalbeno.Framework
{
    /// <summary>
    /// Category read from a resource by its key, else the key itself.
    /// </summary>
    public class LocalizedCategoryAttributeBase : CategoryAttribute
    {
        private readonly ResourceManager m_resourceManager;

        public LocalizedCategoryAttributeBase(string category, ResourceManager resourceManager)
            : base(category)
        {
            m_resourceManager = resourceManager;
        }

        protected override string GetLocalizedString(string value) => m_resourceManager.GetString(value) ?? value;
    }
}
