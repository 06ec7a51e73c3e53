/*
 * Links a resource object to a costume design and a wearing person. CostumeDesign, Person and
 * Resource load their rows by id on every read, and their setters write only the ids.
 */
using System.Linq;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// A piece used in a costume, worn by a person.
    /// </summary>
    [Table("ts_resourceobjectpersons", "resourceobjectpersonsid")]
    public class ts_DataResourceObjectPersons : ts_DataClass
    {
        public int ResourceObjectPersonsId { get; set; }
        public int ResourceObjectId { get; set; }
        public int? CostumeDesignId { get; set; }
        public int? PersonId { get; set; }
        public string Note { get; set; }

        public ts_DataResourceContainer CostumeDesign
        {
            // Returns null without a query when CostumeDesignId is null. The design is the
            // resource container with that container id.
            get => CostumeDesignId == null ? null : LoadData<ts_DataResourceContainer>("resourcecontainerid = @p0", CostumeDesignId).FirstOrDefault();
            set => CostumeDesignId = value?.ResourceContainerId;
        }

        public ts_DataPerson Person
        {
            get => PersonId == null ? null : Load<ts_DataPerson>(null, "personid = @p0", PersonId).FirstOrDefault();
            set => PersonId = value?.PersonId;
        }

        public ts_DataResourceObject Resource
        {
            get => LoadData<ts_DataResourceObject>("resourceobjectid = @p0", ResourceObjectId).FirstOrDefault();
            // Setting null stores 0, because ResourceObjectId is not nullable.
            set => ResourceObjectId = value?.ResourceObjectId ?? 0;
        }
    }
}
