// Stand-in for SharePoint: context, site, web and users. One site with one web, held in memory for
// the life of the process; every SPSite or SPWeb opened by ID reaches the same content.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace Microsoft.SharePoint
{
    public class SPContext
    {
        public static SPContext Current
        {
            // In this stub a context always exists, unlike SharePoint, where Current is null
            // outside a web request.
            get { return new SPContext(); }
        }

        public SPWeb Web
        {
            get { return SPHost.Site.RootWeb; }
        }
    }

    public class SPSite : IDisposable
    {
        internal SPWeb RootWeb;

        internal SPSite()
        {
            ID = Guid.NewGuid();
            RootWeb = new SPWeb(this);
        }

        public SPSite(Guid id)
        {
            if (SPHost.Site == null || SPHost.Site.ID != id)
            {
                throw new FileNotFoundException("The site " + id + " could not be found.");
            }
            ID = id;
            RootWeb = SPHost.Site.RootWeb;
        }

        public Guid ID { get; private set; }

        public SPWeb OpenWeb(Guid id)
        {
            if (RootWeb.ID != id)
            {
                throw new FileNotFoundException("The web " + id + " could not be found.");
            }
            return RootWeb;
        }

        public void Dispose()
        {
        }
    }

    public class SPWeb : IDisposable
    {
        internal SPWeb(SPSite site)
        {
            ID = Guid.NewGuid();
            Site = site;
            Lists = new SPListCollection(this);
            RoleDefinitions = new SPRoleDefinitionCollection();
        }

        public Guid ID { get; private set; }
        public SPSite Site { get; private set; }
        public SPListCollection Lists { get; private set; }
        public SPRoleDefinitionCollection RoleDefinitions { get; private set; }

        /// <summary>The site always shows the 2013 look.</summary>
        public int UIVersion
        {
            get { return 15; }
        }

        public SPUser CurrentUser
        {
            get { return SPHost.CurrentUser; }
        }

        public SPUserCollection SiteAdministrators
        {
            get { return new SPUserCollection(SPHost.Users.FindAll(SPHost.IsAdministrator)); }
        }

        /// <summary>Resolves an account from the host's user directory.</summary>
        public SPUser EnsureUser(string logonName)
        {
            // In this stub no account is added to the site, unlike SharePoint, where EnsureUser
            // adds a user who can be resolved but is not yet a member of the site.
            SPUser user = SPHost.FindUser(logonName);
            if (user == null)
            {
                throw new InvalidOperationException("The user '" + logonName + "' does not exist.");
            }
            return user;
        }

        /// <summary>
        /// The web's own permissions, which items inherit: administrators have Full Control, every
        /// other account of the directory Contribute.
        /// </summary>
        internal List<SPRoleAssignment> Berechtigungen()
        {
            List<SPRoleAssignment> liste = new List<SPRoleAssignment>();
            foreach (SPUser user in SPHost.Users)
            {
                SPRoleAssignment ra = new SPRoleAssignment(user.LoginName, user.Email, user.Name, string.Empty);
                ra.RoleDefinitionBindings.Add(RoleDefinitions.GetByType(SPHost.IsAdministrator(user) ? SPRoleType.Administrator : SPRoleType.Contributor));
                liste.Add(ra);
            }
            return liste;
        }

        public void Dispose()
        {
        }
    }

    public class SPUser
    {
        internal SPUser(int id, string login, string name, string email)
        {
            ID = id;
            LoginName = login;
            Name = name;
            Email = email;
        }

        public int ID { get; private set; }
        public string LoginName { get; private set; }
        public string Name { get; private set; }
        public string Email { get; private set; }
    }

    public class SPUserCollection : IEnumerable
    {
        private readonly List<SPUser> users;

        internal SPUserCollection(List<SPUser> users)
        {
            this.users = users;
        }

        public IEnumerator GetEnumerator()
        {
            return users.GetEnumerator();
        }
    }
}
