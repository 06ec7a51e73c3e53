using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Jalbeno.DataClasses
{
    /// <summary>
    /// A data object that knows whether it is new, changed or deleted, and can undo its changes since it was
    /// loaded or saved (its stored properties are compared with a copy taken then).
    /// </summary>
    public abstract class ts_DataClass : ts_DataObject
    {
        private Dictionary<PropertyInfo, object> m_original;

        private IEnumerable<PropertyInfo> StoredProperties => Columns(GetType());

        private PropertyInfo KeyProperty
        {
            get
            {
                var key = GetType().GetCustomAttribute<TableAttribute>().Key;
                return GetType().GetProperties().First(p => p.Name.Equals(key, StringComparison.OrdinalIgnoreCase));
            }
        }

        public bool IsNew => Equals(KeyProperty.GetValue(this), 0) || KeyProperty.GetValue(this) == null;

        [NotStored]
        public bool IsDeleted { get; private set; }

        /// <summary>
        /// The name of the data; a class whose table has a name column stores it there.
        /// </summary>
        [NotStored]
        public virtual string Name { get; set; }

        public bool IsDirty => IsNew || m_original == null || m_original.Any(o => !Equals(o.Key.GetValue(this), o.Value));

        /// <summary>
        /// Takes the current values as the unchanged state.
        /// </summary>
        public virtual void AcceptChanges()
        {
            m_original = StoredProperties.ToDictionary(p => p, p => p.GetValue(this));
        }

        /// <summary>
        /// Puts back the values of the last load or save.
        /// </summary>
        public virtual void RejectChanges()
        {
            if (m_original == null)
                return;

            foreach (var value in m_original)
                value.Key.SetValue(this, value.Value);
        }

        public new bool Save(TsDBA db = null)
        {
            base.Save(db);
            AcceptChanges();
            return true;
        }

        public bool Save(out string message)
        {
            try
            {
                Save();
                message = null;
                return true;
            }
            catch (Exception ex)
            {
                message = ex.Message;
                return false;
            }
        }

        public new bool Delete(TsDBA db = null)
        {
            base.Delete(db);
            IsDeleted = true;
            return true;
        }

        /// <summary>
        /// Loads the rows as unchanged objects.
        /// </summary>
        public static List<T> LoadData<T>(string where = null, params object[] parameters) where T : ts_DataClass, new()
        {
            var items = Load<T>(null, where, parameters);
            items.ForEach(i => i.AcceptChanges());
            return items;
        }
    }
}
