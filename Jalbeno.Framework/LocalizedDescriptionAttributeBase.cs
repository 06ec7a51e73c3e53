using System.ComponentModel;
using System.Resources;

namespace Jalbeno.Framework
{
    /// <summary>
    /// Description read from a resource by its key, else the key itself.
    /// </summary>
    public class LocalizedDescriptionAttributeBase : DescriptionAttribute
    {
        private readonly ResourceManager m_resourceManager;

        public LocalizedDescriptionAttributeBase(string path, ResourceManager resourceManager)
            : base(path)
        {
            m_resourceManager = resourceManager;
        }

        public override string Description => m_resourceManager.GetString(DescriptionValue) ?? DescriptionValue;
    }
}
