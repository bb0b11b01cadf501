/*
 * Locks down each item of the attached list after it is added or updated. Inheritance is broken,
 * and every existing assignment is stripped of its permission levels. Each site collection
 * administrator then gets Administrator, and the item's author gets Contributor. The work runs
 * elevated and reopens the site, web and item by ID so that the changes carry the elevated rights.
 * Failures are logged and swallowed, so the add or update itself still succeeds.
 */
using System;
using System.Collections.Generic;
using Microsoft.SharePoint;
using System.Security.Permissions;
using Dienstfahrten.Logging;

namespace Dienstfahrten.EventReceiverDienstfahrtList
{
    /// <summary>
    /// List Item Events
    /// </summary>
    public class EventReceiverDienstfahrtList : SPItemEventReceiver
    {
        public override void ItemAdding(SPItemEventProperties properties)
        {
            base.ItemAdding(properties);
        }

        public override void ItemUpdating(SPItemEventProperties properties)
        {
            base.ItemUpdating(properties);
        }

        public override void ItemAdded(SPItemEventProperties properties)
        {
            base.ItemAdded(properties);
            EnsureItemSecurity(properties.ListItem);
        }

        public override void ItemUpdated(SPItemEventProperties properties)
        {
            base.ItemUpdated(properties);
            EnsureItemSecurity(properties.ListItem);
        }

        private static void EnsureItemSecurity(SPListItem item)
        {
            if (item == null) return;
            SPSecurity.RunWithElevatedPrivileges(delegate()
            {
                Log log = new Log();
                // Objects opened inside the delegate run with the elevated account, while the item
                // passed in still carries the caller's rights; that is why site, web and item are
                // looked up again by ID.
                using (SPSite site = new SPSite(item.ParentList.ParentWeb.Site.ID))
                {
                    using (SPWeb web = site.OpenWeb(item.ParentList.ParentWeb.ID))
                    {
                        try
                        {
                            SPListItem elevatedItem = web.Lists[item.ParentList.ID].GetItemById(item.ID);
                            if (!elevatedItem.HasUniqueRoleAssignments)
                            {
                                // Passing true copies the inherited assignments onto the item. The
                                // loop below then empties them, so copied principals stay listed
                                // without any permission level.
                                elevatedItem.BreakRoleInheritance(true);
                            }
                            // This also runs on every update of an item that already has unique
                            // permissions, so grants added to it by hand are reset each time.
                            foreach(SPRoleAssignment currentRole in elevatedItem.RoleAssignments)
                            {
                                currentRole.RoleDefinitionBindings.RemoveAll();
                                currentRole.Update();
                            }
                            SPUserCollection adminUsers = web.SiteAdministrators;
                            SPRoleDefinition adminRole = web.RoleDefinitions.GetByType(SPRoleType.Administrator);
                            foreach(SPUser currentAdmin in adminUsers)
                            {
                                // The three empty strings are email, display name and notes; only
                                // the login name identifies the principal.
                                SPRoleAssignment ra = new SPRoleAssignment(currentAdmin.LoginName, string.Empty, string.Empty, string.Empty);
                                ra.RoleDefinitionBindings.Add(adminRole);
                                elevatedItem.RoleAssignments.Add(ra);
                            }

                            // Author holds a user lookup string, which is resolved against the
                            // elevated web into the creator's SPUser.
                            SPUser author = new SPFieldUserValue(web, elevatedItem["Author"].ToString()).User;
                            SPRoleDefinition role = web.RoleDefinitions.GetByType(SPRoleType.Contributor);
                            SPRoleAssignment raAuthor = new SPRoleAssignment(author.LoginName, string.Empty, string.Empty, string.Empty);
                            raAuthor.RoleDefinitionBindings.Add(role);
                            elevatedItem.RoleAssignments.Add(raAuthor);
                            
                            
                            log.Debug("Stopped security inheritance for item #{0} ({1}) with permission level \"{2}\".", item.ID, item.ParentList.RootFolder.ServerRelativeUrl, role.Name);
                        }
                        catch (Exception ex)
                        {
                            log.Error("Can not modify security for item #{0} ({1}). An error occured.", item.ID, item.ParentList.RootFolder.ServerRelativeUrl);
                            log.Error(ex);
                        }
                    }
                }
            });
        }
    }
}
