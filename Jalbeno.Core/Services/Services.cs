using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using Jalbeno.Core.Interfaces;

namespace Jalbeno.Core.Services
{
    /// <summary>
    /// Files the user opens and saves.
    /// </summary>
    public interface IFileService
    {
    }

    public class FileService : IFileService
    {
    }

    /// <summary>
    /// The string resources the modules register; a text is looked up in the last registered first.
    /// </summary>
    public interface IResourceService
    {
        void Register(ResourceManager resourceManager);

        string GetString(string id);
    }

    public class ResourceService : IResourceService
    {
        private readonly List<ResourceManager> m_resourceManagers = new List<ResourceManager> { Core.Properties.Resources.ResourceManager };

        public void Register(ResourceManager resourceManager)
        {
            if (!m_resourceManagers.Contains(resourceManager))
            {
                m_resourceManagers.Add(resourceManager);
            }
        }

        public string GetString(string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                return null;
            }
            for (int i = m_resourceManagers.Count - 1; i >= 0; i--)
            {
                var text = m_resourceManagers[i].GetString(id);
                if (text != null)
                {
                    return text;
                }
            }
            return null;
        }
    }

    public class TaxService : ITaxService
    {
        /// <summary>
        /// The rate in percent of the tax valid on the date, 0 when none is.
        /// </summary>
        public float GetTaxValue(Jalbeno.DataClasses.Global.ts_DataTaxes.TaxType taxType, DateTime date)
        {
            var tax = Jalbeno.DataClasses.ts_DataObject.Load<Jalbeno.DataClasses.Global.ts_DataTaxes>(null, "salestaxtype = @p0 and validfrom <= @p1 and validto >= @p1", (int)taxType, date).FirstOrDefault();
            return tax == null ? 0f : (float)tax.SalesTaxValue;
        }
    }

    public class AbsenteeismService : IAbsenteeismService
    {
    }

    /// <summary>
    /// Finds a type by its assembly-qualified name among the program's assemblies.
    /// </summary>
    public static class TypeTools
    {
        public static Type GetType(string typeName)
        {
            var type = Type.GetType(typeName);
            if (type == null)
            {
                var name = typeName.Split(',')[0].Trim();
                type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(t => t != null);
            }
            return type ?? throw new TypeLoadException(string.Format("The type {0} is not part of this installation.", typeName));
        }
    }
}
