using System.Collections.ObjectModel;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// The costumes a costume part is used in; adding one links the part to that costume in the database.
    /// </summary>
    public class ts_DataResourceContainerPart_C : Collection<ts_DataResourceContainerPart>
    {
        private readonly ts_DataResource m_resource;

        public ts_DataResourceContainerPart_C(ts_DataResource resource)
        {
            m_resource = resource;
            if (!resource.IsNew)
            {
                foreach (var part in ts_DataClass.LoadData<ts_DataResourceContainerPart>("resourceid = @p0", resource.ResourceId))
                    Items.Add(part);
            }
        }

        protected override void InsertItem(int index, ts_DataResourceContainerPart item)
        {
            var part = item.ResourceId == m_resource.ResourceId ? item : new ts_DataResourceContainerPart { ResourceId = m_resource.ResourceId, ResourceContainerId = item.ResourceContainerId };
            part.Save();
            base.InsertItem(index, part);
        }
    }
}
