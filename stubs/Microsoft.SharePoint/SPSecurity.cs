// Stand-in for SharePoint: elevation, permission levels and role assignments. Permissions are data:
// an assignment's changes apply at once, so its Update has nothing left to write.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.SharePoint
{
    public static class SPSecurity
    {
        public delegate void CodeToRunElevated();

        /// <summary>Every account may do everything here, so the code simply runs.</summary>
        public static void RunWithElevatedPrivileges(CodeToRunElevated secureCode)
        {
            secureCode();
        }
    }

    /// <summary>
    /// This stub knows only two role types and two permission levels, unlike SharePoint, which also
    /// has others such as Reader, Editor and WebDesigner.
    /// </summary>
    public enum SPRoleType
    {
        Contributor,
        Administrator
    }

    public class SPRoleDefinition
    {
        internal SPRoleDefinition(string name, SPRoleType type)
        {
            Name = name;
            Type = type;
        }

        public string Name { get; private set; }
        public SPRoleType Type { get; private set; }
    }

    public class SPRoleDefinitionCollection
    {
        private readonly List<SPRoleDefinition> definitionen = new List<SPRoleDefinition>
        {
            new SPRoleDefinition("Full Control", SPRoleType.Administrator),
            new SPRoleDefinition("Contribute", SPRoleType.Contributor)
        };

        public SPRoleDefinition GetByType(SPRoleType roleType)
        {
            return definitionen.Find(d => d.Type == roleType);
        }
    }

    public class SPRoleAssignment
    {
        /// <summary>
        /// Only the login is kept in this stub; email, name and notes are dropped, unlike
        /// SharePoint, where they describe the member of the assignment.
        /// </summary>
        public SPRoleAssignment(string logonName, string email, string name, string notes)
        {
            LoginName = logonName;
            RoleDefinitionBindings = new SPRoleDefinitionBindingCollection();
        }

        public string LoginName { get; private set; }
        public SPRoleDefinitionBindingCollection RoleDefinitionBindings { get; private set; }

        public void Update()
        {
        }
    }

    public class SPRoleDefinitionBindingCollection : IEnumerable
    {
        private readonly List<SPRoleDefinition> bindungen = new List<SPRoleDefinition>();

        public void Add(SPRoleDefinition roleDefinition)
        {
            if (!bindungen.Contains(roleDefinition))
            {
                bindungen.Add(roleDefinition);
            }
        }

        public void RemoveAll()
        {
            bindungen.Clear();
        }

        public IEnumerator GetEnumerator()
        {
            return bindungen.GetEnumerator();
        }
    }

    public class SPRoleAssignmentCollection : IEnumerable
    {
        private readonly List<SPRoleAssignment> zuweisungen = new List<SPRoleAssignment>();

        /// <summary>An assignment for an account that has one already adds its bindings to it.</summary>
        public void Add(SPRoleAssignment roleAssignment)
        {
            SPRoleAssignment vorhanden = zuweisungen.Find(z => string.Equals(z.LoginName, roleAssignment.LoginName, StringComparison.OrdinalIgnoreCase));
            if (vorhanden == null)
            {
                zuweisungen.Add(roleAssignment);
                return;
            }
            foreach (SPRoleDefinition d in roleAssignment.RoleDefinitionBindings)
            {
                vorhanden.RoleDefinitionBindings.Add(d);
            }
        }

        public IEnumerator GetEnumerator()
        {
            return zuweisungen.GetEnumerator();
        }
    }

    public class SPItemEventReceiver
    {
        public virtual void ItemAdding(SPItemEventProperties properties)
        {
        }

        public virtual void ItemUpdating(SPItemEventProperties properties)
        {
        }

        public virtual void ItemAdded(SPItemEventProperties properties)
        {
        }

        public virtual void ItemUpdated(SPItemEventProperties properties)
        {
        }
    }

    /// <summary>
    /// In this stub the properties carry only the item, with no Cancel, Status or AfterProperties,
    /// so a receiver cannot stop a save, unlike SharePoint.
    /// </summary>
    public class SPItemEventProperties
    {
        internal SPItemEventProperties(SPListItem item)
        {
            ListItem = item;
        }

        public SPListItem ListItem { get; private set; }
    }
}
