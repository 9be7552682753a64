// Stand-in for WCF RIA Services (System.ServiceModel.DomainServices.Server and .Hosting, not served
// here): a domain service, its context and the change set a host submits to it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;

namespace System.ServiceModel.DomainServices.Hosting
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class EnableClientAccessAttribute : Attribute
    {
    }
}

namespace System.ServiceModel.DomainServices.Server
{
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class InvokeAttribute : Attribute
    {
        public bool HasSideEffects { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class IncludeAttribute : Attribute
    {
    }

    /// <summary>What the host hands a service for one request: the user comes from its service provider.</summary>
    public class DomainServiceContext
    {
        readonly IServiceProvider serviceProvider;

        public DomainServiceContext(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }

        public IPrincipal User
        {
            get { return (IPrincipal)serviceProvider.GetService(typeof(IPrincipal)); }
        }
    }

    public enum DomainOperation
    {
        Insert,
        Update,
        Delete
    }

    public class ChangeSetEntry
    {
        public ChangeSetEntry(object entity, object originalEntity, DomainOperation operation)
        {
            Entity = entity;
            OriginalEntity = originalEntity;
            Operation = operation;
        }

        public object Entity { get; private set; }

        public object OriginalEntity { get; private set; }

        public DomainOperation Operation { get; private set; }
    }

    public class ChangeSet
    {
        public ChangeSet(IEnumerable<ChangeSetEntry> changeSetEntries)
        {
            ChangeSetEntries = changeSetEntries.ToList();
        }

        public IEnumerable<ChangeSetEntry> ChangeSetEntries { get; private set; }

        public TEntity GetOriginal<TEntity>(TEntity clientEntity) where TEntity : class
        {
            return (TEntity)ChangeSetEntries.First(e => e.Entity == clientEntity).OriginalEntity;
        }
    }

    public abstract class DomainService : IDisposable
    {
        public DomainServiceContext ServiceContext { get; private set; }

        protected ChangeSet ChangeSet { get; private set; }

        public virtual void Initialize(DomainServiceContext context)
        {
            ServiceContext = context;
        }

        /// <summary>
        /// Runs each entry through the service's method for its operation (Insert..., Update...,
        /// Delete... taking the entity's type), then persists the whole change set.
        /// </summary>
        public virtual bool Submit(ChangeSet changeSet)
        {
            ChangeSet = changeSet;
            foreach (ChangeSetEntry entry in changeSet.ChangeSetEntries)
            {
                GetType().GetMethods().First(m => m.Name.StartsWith(entry.Operation.ToString())
                    && m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType == entry.Entity.GetType())
                    .Invoke(this, new[] { entry.Entity });
            }
            return PersistChangeSet();
        }

        protected virtual bool PersistChangeSet()
        {
            return true;
        }

        public virtual void Dispose()
        {
        }
    }
}
