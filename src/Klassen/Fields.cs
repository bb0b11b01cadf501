/*
 * Reads one SharePoint list item field by ID as type T: a null item or unknown field throws, and a
 * null value yields the given default.
 */
using System;
using System.Linq;

using Microsoft.SharePoint;
using Microsoft.SharePoint.Utilities;

namespace Dienstfahrten.Klassen
{
    static class Fields
    {
        public static T GetFieldValue<T>(SPListItem item, Guid fieldId, T defaultValue)
        {
            if (item == null || !item.Fields.Contains(fieldId))
                throw new IndexOutOfRangeException("A field with ID \"" + fieldId.ToString("D") + "\" do not exist.");

            if (item[fieldId] == null)
                return defaultValue;

            // Convert.ChangeType converts the stored value, and throws when it cannot become T.
            return (T)Convert.ChangeType(item[fieldId], typeof(T));
        }
    }
}
