// Stand-in for WCF RIA Services' System.ServiceModel.DomainServices.EntityFramework (not served
// here), on Entity Framework 6.
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.ServiceModel.DomainServices.Server;

namespace System.ServiceModel.DomainServices.EntityFramework
{
    public abstract class LinqToEntitiesDomainService<TContext> : DomainService where TContext : ObjectContext, new()
    {
        TContext objectContext;

        /// <summary>Created when first used.</summary>
        protected TContext ObjectContext
        {
            get { return objectContext ?? (objectContext = new TContext()); }
        }

        protected override bool PersistChangeSet()
        {
            ObjectContext.SaveChanges();
            return true;
        }

        public override void Dispose()
        {
            if (objectContext != null) objectContext.Dispose();
        }
    }

    public static class ObjectContextExtensions
    {
        /// <summary>
        /// Attaches the entity as it is now; the properties whose values differ from the original
        /// are saved, or all of them where there is no original.
        /// </summary>
        public static void AttachAsModified<TEntity>(this ObjectSet<TEntity> objectSet, TEntity current, TEntity original) where TEntity : class
        {
            objectSet.Attach(current);
            if (original == null)
                objectSet.Context.ObjectStateManager.ChangeObjectState(current, EntityState.Modified);
            else
                objectSet.ApplyOriginalValues(original);
        }
    }
}
