using System.Linq;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.DataClasses.Personal
{
    /// <summary>
    /// A person or company; its owner group (BesitzerGruppe) decides who may see and change it.
    /// </summary>
    [Table("ts_person", "personid")]
    public class ts_DataPerson : ts_DataObject
    {
        private ts_DataOwnerGroup m_besitzerGruppe;

        public int PersonId { get; set; }
        public string KeyName { get; set; }
        public string EMail { get; set; }
        public int? BesitzerGruppeId { get; set; }

        public ts_DataOwnerGroup BesitzerGruppe
        {
            get => m_besitzerGruppe ?? (BesitzerGruppeId == null ? null : m_besitzerGruppe = Load<ts_DataOwnerGroup>(null, "ownergroupid = @p0", BesitzerGruppeId).FirstOrDefault());
            set
            {
                m_besitzerGruppe = value;
                BesitzerGruppeId = value?.OwnerGroupId;
            }
        }

        public override bool Equals(object obj) => obj is ts_DataPerson other && other.PersonId == PersonId && PersonId != 0 || ReferenceEquals(this, obj);

        public override int GetHashCode() => PersonId;

        public override string ToString() => KeyName;
    }
}
