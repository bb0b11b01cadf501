namespace Dienstfahrten.EventReceiverDienstfahrtpers
{
    using System;
    using System.Security.Permissions;
    using Microsoft.SharePoint;
    using global::Dienstfahrten.Logging;
    /// <summary>
    /// List item events
    /// </summary>
    public class EventReceiverDienstfahrtpers : SPItemEventReceiver
    {

    
        public override void ItemAdded(SPItemEventProperties properties)
        {
            // Both events call the base first and then apply the same permission rules.
            base.ItemAdded(properties);
            EnsureItemSecurity(properties.ListItem);
        }

        public override void ItemUpdating(SPItemEventProperties properties)
        {
            base.ItemUpdating(properties);
            EnsureItemSecurity(properties.ListItem);
        }

        /// <summary>
        /// Stops the inheritance of the permissions from the sites or lists and 
        /// sets the owner with contribute permissions
        /// </summary>
        /// <param name="item">The item to edit the permissions.</param>
        private static void EnsureItemSecurity(SPListItem item)
        {
            // Without a list item there is nothing to protect, so permissions stay unchanged.
            if (item == null)
            {
                return;
            }

            // Runs as the application pool account, so permissions can be changed even when the
            // current user cannot manage them.
            SPSecurity.RunWithElevatedPrivileges(delegate()
            {
                Log log = new Log();

                /**
                 * According to the MSDN guides you should not cache any SharePoint objects
                 * (SPSite, SPWeb, ...) outside the SPSecurity.RunWithElevatedPrivileges.
                 * Therefor, just opening a new instance of the SPSite and SPWeb.
                 **/
                using (SPSite site = new SPSite(item.ParentList.ParentWeb.Site.ID))
                {
                    // Site, web and list are reopened by ID so the item below is loaded with
                    // elevated rights.
                    using (SPWeb web = site.OpenWeb(item.ParentList.ParentWeb.ID))
                    {
                        try
                        {
                            SPList list = web.Lists[item.ParentList.ID]; // The list of the current item
                            SPListItem itemToProtect = list.GetItemById(item.ID);

                            if (!itemToProtect.HasUniqueRoleAssignments)
                            {
                                // Passing true copies the inherited assignments first; the loop
                                // below then empties them.
                                itemToProtect.BreakRoleInheritance(true);
                            }

                            // Removes all permissions on the item.
                            foreach (SPRoleAssignment role in itemToProtect.RoleAssignments)
                            {
                                // The assignments remain but lose every permission level, leaving
                                // only the administrators and the author added below with access.
                                role.RoleDefinitionBindings.RemoveAll();
                                role.Update();
                            }

                            // Adds administrators with permission level "Full control" (Vollzugriff)
                            SPUserCollection users = web.SiteAdministrators;
                            SPRoleDefinition roleDefinition = web.RoleDefinitions.GetByType(SPRoleType.Administrator);
                            foreach (SPUser user in users)
                            {
                                SPRoleAssignment roleAssignment = new SPRoleAssignment(user.LoginName, string.Empty, string.Empty, string.Empty);
                                roleAssignment.RoleDefinitionBindings.Add(roleDefinition);
                                itemToProtect.RoleAssignments.Add(roleAssignment);
                            }

                            // The Author value has the form "id;#name"; SPFieldUserValue resolves
                            // it to the user who gets Contribute.
                            SPUser author = (new SPFieldUserValue(web, itemToProtect["Author"].ToString())).User;
                            SPRoleDefinition rd = web.RoleDefinitions.GetByType(SPRoleType.Contributor);
                            SPRoleAssignment ra = new SPRoleAssignment(author.LoginName, string.Empty, string.Empty, string.Empty);
                            ra.RoleDefinitionBindings.Add(rd);

                            itemToProtect.RoleAssignments.Add(ra);

                            log.Debug("Stopped security inheritance for item #{0} ({1}) with permission level \"{2}\".", item.ID, item.ParentList.RootFolder.ServerRelativeUrl, rd.Name);
                        }
                        catch (Exception ex)
                        {
                            // Failures are logged and swallowed, so the event is not cancelled.
                            // The item may keep broken inheritance with whatever assignments were
                            // already changed.
                            log.Error("Can not modify security for item #{0} ({1}). An error occured.", item.ID, item.ParentList.RootFolder.ServerRelativeUrl);
                            log.Error(ex);
                        }
                    }
                }

            });
        }
    }
}
