// Stand-in for SharePoint: lists, items and fields held in memory. An item object is a copy of the
// stored row; Update and SystemUpdate write it back and fire the bound event receivers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.SharePoint
{
    public class SPListCollection
    {
        private readonly List<SPList> lists = new List<SPList>();
        private readonly SPWeb web;

        internal SPListCollection(SPWeb web)
        {
            this.web = web;
        }

        public SPList this[string title]
        {
            get { return Finde(l => l.Title == title, title); }
        }

        public SPList this[Guid id]
        {
            get { return Finde(l => l.ID == id, id.ToString()); }
        }

        internal SPList ByUrl(string url)
        {
            return Finde(l => l.RootFolder.ServerRelativeUrl.TrimStart('/') == url.TrimStart('/'), url);
        }

        private SPList Finde(Predicate<SPList> bedingung, string name)
        {
            SPList list = lists.Find(bedingung);
            if (list == null)
            {
                throw new ArgumentException("List '" + name + "' does not exist at site with URL '/'.");
            }
            return list;
        }

        internal SPList Add(string title, string url)
        {
            SPList list = new SPList(web, title, url);
            lists.Add(list);
            return list;
        }
    }

    public class SPFolder
    {
        public string ServerRelativeUrl { get; internal set; }
    }

    public class SPList
    {
        internal readonly List<SPListItem.Zeile> Zeilen = new List<SPListItem.Zeile>();
        internal readonly List<KeyValuePair<string, Type>> Receivers = new List<KeyValuePair<string, Type>>();
        private int naechsteId = 1;

        internal SPList(SPWeb web, string title, string url)
        {
            ID = Guid.NewGuid();
            Title = title;
            ParentWeb = web;
            RootFolder = new SPFolder { ServerRelativeUrl = "/" + url };
            Fields = new SPFieldCollection(this);
            Fields.Add(new Guid("fa564e0f-0c70-4ab9-b863-0177e6ddd247"), "Title", "Text");
            Fields.Add(SPBuiltInFieldId.Author, "Author", "User");
            Fields.Add(new Guid("d31655d1-1d5b-4511-95a1-7a09e9b75bf2"), "Editor", "User");
        }

        public Guid ID { get; private set; }
        public string Title { get; private set; }
        public SPWeb ParentWeb { get; private set; }
        public SPFolder RootFolder { get; private set; }
        public SPFieldCollection Fields { get; private set; }

        public SPListItemCollection Items
        {
            get { return new SPListItemCollection(this, Zeilen); }
        }

        public SPListItem GetItemById(int id)
        {
            SPListItem.Zeile zeile = Zeilen.Find(z => z.ID == id);
            if (zeile == null)
            {
                throw new ArgumentException("Item does not exist. It may have been deleted by another user.");
            }
            return new SPListItem(this, zeile);
        }

        public SPListItemCollection GetItems(SPQuery query)
        {
            return new SPListItemCollection(this, Zeilen.FindAll(z => query.Passt(z.Werte)));
        }

        /// <summary>
        /// The first save of a new item gives it its ID and author and fires ItemAdding (no item)
        /// and ItemAdded; a later save fires ItemUpdating and ItemUpdated.
        /// </summary>
        internal void Speichern(SPListItem item)
        {
            bool neu = item.Daten == null;
            Feuern(neu ? "ItemAdding" : "ItemUpdating", neu ? null : item);
            string benutzer = ParentWeb.CurrentUser == null ? null : ParentWeb.CurrentUser.ID + ";#" + ParentWeb.CurrentUser.Name;
            if (neu)
            {
                item.Daten = new SPListItem.Zeile { ID = naechsteId++ };
                item.Werte["Author"] = benutzer;
                Zeilen.Add(item.Daten);
            }
            item.Werte["Editor"] = benutzer;
            item.Daten.Werte = new Dictionary<string, object>(item.Werte);
            Feuern(neu ? "ItemAdded" : "ItemUpdated", item);
        }

        /// <summary>
        /// Receivers run at once and in the same call for every event, unlike SharePoint, where the
        /// after-events ItemAdded and ItemUpdated run asynchronously unless they are bound as
        /// synchronous.
        /// </summary>
        private void Feuern(string ereignis, SPListItem item)
        {
            foreach (KeyValuePair<string, Type> r in Receivers.Where(r => r.Key == ereignis))
            {
                SPItemEventReceiver receiver = (SPItemEventReceiver)Activator.CreateInstance(r.Value);
                SPItemEventProperties properties = new SPItemEventProperties(item);
                switch (ereignis)
                {
                    case "ItemAdding": receiver.ItemAdding(properties); break;
                    case "ItemAdded": receiver.ItemAdded(properties); break;
                    case "ItemUpdating": receiver.ItemUpdating(properties); break;
                    case "ItemUpdated": receiver.ItemUpdated(properties); break;
                }
            }
        }
    }

    public class SPListItemCollection : IEnumerable
    {
        private readonly SPList list;
        private readonly List<SPListItem.Zeile> zeilen;

        internal SPListItemCollection(SPList list, List<SPListItem.Zeile> zeilen)
        {
            this.list = list;
            this.zeilen = zeilen.OrderBy(z => z.ID).ToList();
        }

        public int Count
        {
            get { return zeilen.Count; }
        }

        public SPListItem this[int index]
        {
            get { return new SPListItem(list, zeilen[index]); }
        }

        /// <summary>A new item, stored by its first Update or SystemUpdate.</summary>
        public SPListItem Add()
        {
            return new SPListItem(list, null);
        }

        public IEnumerator GetEnumerator()
        {
            return zeilen.Select(z => new SPListItem(list, z)).GetEnumerator();
        }
    }

    public class SPListItem
    {
        /// <summary>A stored row: its values and its permissions.</summary>
        internal class Zeile
        {
            public int ID;
            public Dictionary<string, object> Werte = new Dictionary<string, object>();
            public SPRoleAssignmentCollection Berechtigungen;
        }

        internal Zeile Daten;
        internal Dictionary<string, object> Werte;

        internal SPListItem(SPList list, Zeile zeile)
        {
            ParentList = list;
            Daten = zeile;
            Werte = zeile == null ? new Dictionary<string, object>() : new Dictionary<string, object>(zeile.Werte);
        }

        public SPList ParentList { get; private set; }

        public int ID
        {
            get { return Daten == null ? 0 : Daten.ID; }
        }

        public SPFieldCollection Fields
        {
            get { return ParentList.Fields; }
        }

        /// <summary>
        /// Values keep their .NET types; a user field stores a user as "ID;#Name".
        /// </summary>
        public object this[string fieldName]
        {
            get
            {
                object wert;
                return Werte.TryGetValue(Fields[fieldName].InternalName, out wert) ? wert : null;
            }
            set
            {
                SPField feld = Fields[fieldName];
                SPUser user = value as SPUser;
                Werte[feld.InternalName] = feld is SPFieldUser && user != null ? user.ID + ";#" + user.Name : value;
            }
        }

        public object this[Guid fieldId]
        {
            get { return this[Fields[fieldId].InternalName]; }
        }

        public void Update()
        {
            ParentList.Speichern(this);
        }

        /// <summary>
        /// In this stub SystemUpdate does the same as Update and also sets Editor to the current
        /// user, unlike SharePoint, where SystemUpdate leaves Modified By and Modified unchanged.
        /// </summary>
        public void SystemUpdate()
        {
            ParentList.Speichern(this);
        }

        public void Delete()
        {
            // In this stub deleting fires no event receivers, unlike SharePoint, where
            // ItemDeleting and ItemDeleted run for receivers that are bound to the list.
            ParentList.Zeilen.Remove(Daten);
        }

        public bool HasUniqueRoleAssignments
        {
            get { return Daten.Berechtigungen != null; }
        }

        /// <summary>With copyRoleAssignments the web's assignments are copied onto the item.</summary>
        public void BreakRoleInheritance(bool copyRoleAssignments)
        {
            Daten.Berechtigungen = new SPRoleAssignmentCollection();
            if (copyRoleAssignments)
            {
                ParentList.ParentWeb.Berechtigungen().ForEach(Daten.Berechtigungen.Add);
            }
        }

        public SPRoleAssignmentCollection RoleAssignments
        {
            get
            {
                if (HasUniqueRoleAssignments)
                {
                    return Daten.Berechtigungen;
                }
                SPRoleAssignmentCollection geerbt = new SPRoleAssignmentCollection();
                ParentList.ParentWeb.Berechtigungen().ForEach(geerbt.Add);
                return geerbt;
            }
        }
    }

    public class SPFieldCollection
    {
        private readonly List<SPField> felder = new List<SPField>();
        private readonly SPList list;

        internal SPFieldCollection(SPList list)
        {
            this.list = list;
        }

        public SPField this[string name]
        {
            get { return Finde(f => f.InternalName == name, name); }
        }

        public SPField this[Guid id]
        {
            get { return Finde(f => f.Id == id, id.ToString()); }
        }

        public bool Contains(Guid id)
        {
            return felder.Exists(f => f.Id == id);
        }

        private SPField Finde(Predicate<SPField> bedingung, string name)
        {
            SPField feld = felder.Find(bedingung);
            if (feld == null)
            {
                throw new ArgumentException("Column '" + name + "' does not exist. It may have been deleted by another user.");
            }
            return feld;
        }

        internal void Add(Guid id, string name, string typ)
        {
            SPField feld = typ == "User" ? new SPFieldUser() : new SPField();
            feld.Id = id;
            feld.InternalName = name;
            feld.ParentList = list;
            felder.Add(feld);
        }
    }

    public class SPField
    {
        public Guid Id { get; internal set; }
        public string InternalName { get; internal set; }
        internal SPList ParentList;
    }

    public class SPFieldUser : SPField
    {
        public object GetFieldValue(string value)
        {
            return new SPFieldUserValue(ParentList.ParentWeb, value);
        }
    }

    public class SPFieldUserValue
    {
        /// <summary>fieldValue has the form "ID;#Name".</summary>
        public SPFieldUserValue(SPWeb web, string fieldValue)
        {
            int id = int.Parse(fieldValue.Split(new[] { ";#" }, StringSplitOptions.None)[0]);
            User = SPHost.Users.Find(u => u.ID == id);
        }

        public SPUser User { get; private set; }
    }

    public static class SPBuiltInFieldId
    {
        public static readonly Guid Author = new Guid("1df5e554-ec7e-46a6-901d-d85a3881cb18");
    }
}
