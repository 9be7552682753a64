/*
 * Exposes roles and files from the ASPNETDBEntities context to clients as a domain service. Reads
 * go through the query methods. Writes arrive as a change set through Submit, which checks for the
 * Admin role before the base class routes each entry to the matching Insert, Update or Delete
 * method. Those methods accept entities whether or not the context already tracks them, and set
 * their state so that the context's save applies them.
 */
using System.Linq;
using System.ServiceModel.DomainServices.EntityFramework;
using System.ServiceModel.DomainServices.Hosting;
using System.ServiceModel.DomainServices.Server;

namespace WebRSSBuilder.Web {
    using System.Collections.Generic;
    using System.Security.Principal;


    // Implements application logic using the ASPNETDBEntities context.
    [EnableClientAccess()]
    public class DomainServiceDB : LinqToEntitiesDomainService<ASPNETDBEntities> {

        // Roles and files are changed, and all files listed, by the Admin role only.
        private void DemandAdmin() {
            // The UnauthorizedAccessException ends the request, so nothing after the call runs for
            // a non-Admin user.
            if (!this.ServiceContext.User.IsInRole("Admin"))
                throw new System.UnauthorizedAccessException("Access Denied");
        }

        public override bool Submit(ChangeSet changeSet) {
            // The check comes before base.Submit, so a non-Admin caller's whole change set is
            // refused and none of the Insert, Update or Delete methods run.
            DemandAdmin();
            return base.Submit(changeSet);
        }

        public IQueryable<aspnet_Roles> GetAspnet_Roles() {
            return this.ObjectContext.aspnet_Roles;
        }

        public void InsertAspnet_Roles(aspnet_Roles aspnet_Roles) {
            // An entity the context already tracks is only switched to Added rather than added a
            // second time.
            if ((aspnet_Roles.EntityState != System.Data.Entity.EntityState.Detached)) {
                this.ObjectContext.ObjectStateManager.ChangeObjectState(aspnet_Roles, System.Data.Entity.EntityState.Added);
            }
            else {
                this.ObjectContext.aspnet_Roles.AddObject(aspnet_Roles);
            }
        }

        public void UpdateAspnet_Roles(aspnet_Roles currentaspnet_Roles) {
            // The client's original values from the change set are attached with the current
            // entity so the save can tell which properties changed.
            this.ObjectContext.aspnet_Roles.AttachAsModified(currentaspnet_Roles, this.ChangeSet.GetOriginal(currentaspnet_Roles));
        }

        public void DeleteAspnet_Roles(aspnet_Roles aspnet_Roles) {
            // DeleteObject works on tracked entities, so a detached one is attached first.
            if ((aspnet_Roles.EntityState == System.Data.Entity.EntityState.Detached)) {
                this.ObjectContext.aspnet_Roles.Attach(aspnet_Roles);
            }
            this.ObjectContext.aspnet_Roles.DeleteObject(aspnet_Roles);
        }

        public IQueryable<File> GetFiles() {
            DemandAdmin();
            return this.ObjectContext.Files;
        }

        /// <summary>
        /// Include loads the file's role with it so callers can read aspnet_Roles.RoleName, and
        /// First throws InvalidOperationException when no file has the given ID.
        /// </summary>
        public File GetFileByID(int FileID) {
            return ObjectContext.Files
                .Include("aspnet_Roles")
                .Where(f => f.FileID == FileID)
                .First();
        }

        public IQueryable<File> GetFilesInRole()
        {
            LinkedList<File> returnList = new LinkedList<File>();
            // Every file is loaded with its role and kept only if the caller is in that role's
            // name, so files with no role are never returned; a caller only in Admin, for example,
            // gets just the files whose role is Admin.
            foreach (File file in this.ObjectContext.Files.Include("aspnet_Roles"))
            {
                if (file.aspnet_Roles != null)
                    if (this.ServiceContext.User.IsInRole(file.aspnet_Roles.RoleName))
                        returnList.AddLast(file);
            }

            // The list is already in memory, so any further query operators run in memory rather
            // than in the database.
            return returnList.AsQueryable();
        }

        public void InsertFile(File file) {
            if ((file.EntityState != System.Data.Entity.EntityState.Detached)) {
                this.ObjectContext.ObjectStateManager.ChangeObjectState(file, System.Data.Entity.EntityState.Added);
            }
            else {
                this.ObjectContext.Files.AddObject(file);
            }
        }

        public void UpdateFile(File currentFile) {
            this.ObjectContext.Files.AttachAsModified(currentFile, this.ChangeSet.GetOriginal(currentFile));
        }

        public void DeleteFile(File file) {
            if ((file.EntityState == System.Data.Entity.EntityState.Detached)) {
                this.ObjectContext.Files.Attach(file);
            }
            this.ObjectContext.Files.DeleteObject(file);
        }
    }
}
