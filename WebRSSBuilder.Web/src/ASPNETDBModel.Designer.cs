[assembly: global::System.Data.Entity.Core.Objects.DataClasses.EdmSchemaAttribute()]
[assembly: global::System.Data.Entity.Core.Objects.DataClasses.EdmRelationshipAttribute("ASPNETDBModel", "FK_Files_aspnet_Roles", "aspnet_Roles", global::System.Data.Entity.Core.Metadata.Edm.RelationshipMultiplicity.ZeroOrOne, typeof(WebRSSBuilder.Web.aspnet_Roles), "Files", global::System.Data.Entity.Core.Metadata.Edm.RelationshipMultiplicity.Many, typeof(WebRSSBuilder.Web.File), true)]

namespace WebRSSBuilder.Web {
    using System;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Data.Entity.Core.EntityClient;
    using System.Data.Entity.Core.Objects;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.ServiceModel.DomainServices.Server.ApplicationServices;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="ASPNETDBModel", Name="aspnet_Roles")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    [global::System.ComponentModel.DataAnnotations.MetadataTypeAttribute(typeof(aspnet_Roles.aspnet_RolesMetadata))]
    public partial class aspnet_Roles : EntityObject {
        /// <summary>
        /// Create a new aspnet_Roles object.
        /// </summary>
        /// <param name="applicationId">Initial value of the ApplicationId property.</param>
        /// <param name="roleId">Initial value of the RoleId property.</param>
        /// <param name="roleName">Initial value of the RoleName property.</param>
        /// <param name="loweredRoleName">Initial value of the LoweredRoleName property.</param>
        public static aspnet_Roles Createaspnet_Roles(global::System.Guid applicationId, global::System.Guid roleId, global::System.String roleName, global::System.String loweredRoleName) {
            aspnet_Roles aspnet_Roles = new aspnet_Roles();
            aspnet_Roles.ApplicationId = applicationId;
            aspnet_Roles.RoleId = roleId;
            aspnet_Roles.RoleName = roleName;
            aspnet_Roles.LoweredRoleName = loweredRoleName;
            return aspnet_Roles;
        }
        #region Primitive Properties
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Guid ApplicationId {
            get {
                return _ApplicationId;
            }
            set {
                this.OnApplicationIdChanging(value);
                this.ReportPropertyChanging("ApplicationId");
                _ApplicationId = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("ApplicationId");
                this.OnApplicationIdChanged();
            }
        }
        private global::System.Guid _ApplicationId;
        partial void OnApplicationIdChanging(global::System.Guid value);
        partial void OnApplicationIdChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Guid RoleId {
            get {
                return _RoleId;
            }
            set {
                if (_RoleId != value) {
                    this.OnRoleIdChanging(value);
                    this.ReportPropertyChanging("RoleId");
                    _RoleId = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("RoleId");
                    this.OnRoleIdChanged();
                }
            }
        }
        private global::System.Guid _RoleId;
        partial void OnRoleIdChanging(global::System.Guid value);
        partial void OnRoleIdChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String RoleName {
            get {
                return _RoleName;
            }
            set {
                this.OnRoleNameChanging(value);
                this.ReportPropertyChanging("RoleName");
                _RoleName = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("RoleName");
                this.OnRoleNameChanged();
            }
        }
        private global::System.String _RoleName;
        partial void OnRoleNameChanging(global::System.String value);
        partial void OnRoleNameChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String LoweredRoleName {
            get {
                return _LoweredRoleName;
            }
            set {
                this.OnLoweredRoleNameChanging(value);
                this.ReportPropertyChanging("LoweredRoleName");
                _LoweredRoleName = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("LoweredRoleName");
                this.OnLoweredRoleNameChanged();
            }
        }
        private global::System.String _LoweredRoleName;
        partial void OnLoweredRoleNameChanging(global::System.String value);
        partial void OnLoweredRoleNameChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Description {
            get {
                return _Description;
            }
            set {
                this.OnDescriptionChanging(value);
                this.ReportPropertyChanging("Description");
                _Description = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Description");
                this.OnDescriptionChanged();
            }
        }
        private global::System.String _Description;
        partial void OnDescriptionChanging(global::System.String value);
        partial void OnDescriptionChanged();
        #endregion

        #region Navigation Properties
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("ASPNETDBModel", "FK_Files_aspnet_Roles", "Files")]
        public EntityCollection<File> Files {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<File>("ASPNETDBModel.FK_Files_aspnet_Roles", "Files");
            }
            set {
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<File>("ASPNETDBModel.FK_Files_aspnet_Roles", "Files", value);
                }
            }
        }
        #endregion

        internal sealed class aspnet_RolesMetadata {
            private aspnet_RolesMetadata() {
            }
            public global::System.Guid ApplicationId {
                get;
                set;
            }
            public string Description {
                get;
                set;
            }
            public EntityCollection<WebRSSBuilder.Web.File> Files {
                get;
                set;
            }
            public string LoweredRoleName {
                get;
                set;
            }
            [Key()]
            public global::System.Guid RoleId {
                get;
                set;
            }
            [Required()]
            public string RoleName {
                get;
                set;
            }
        }
    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="ASPNETDBModel", Name="File")]
    [Serializable()]
    [global::System.ComponentModel.DataAnnotations.MetadataTypeAttribute(typeof(File.FileMetadata))]
    [DataContractAttribute(IsReference=true)]
    public partial class File : EntityObject {
        /// <summary>
        /// Create a new File object.
        /// </summary>
        /// <param name="fileID">Initial value of the FileID property.</param>
        public static File CreateFile(global::System.Int32 fileID) {
            File file = new File();
            file.FileID = fileID;
            return file;
        }
        #region Primitive Properties
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 FileID {
            get {
                return _FileID;
            }
            set {
                if (_FileID != value) {
                    this.OnFileIDChanging(value);
                    this.ReportPropertyChanging("FileID");
                    _FileID = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("FileID");
                    this.OnFileIDChanged();
                }
            }
        }
        private global::System.Int32 _FileID;
        partial void OnFileIDChanging(global::System.Int32 value);
        partial void OnFileIDChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String FileName {
            get {
                return _FileName;
            }
            set {
                this.OnFileNameChanging(value);
                this.ReportPropertyChanging("FileName");
                _FileName = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("FileName");
                this.OnFileNameChanged();
            }
        }
        private global::System.String _FileName;
        partial void OnFileNameChanging(global::System.String value);
        partial void OnFileNameChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String FileURL {
            get {
                return _FileURL;
            }
            set {
                this.OnFileURLChanging(value);
                this.ReportPropertyChanging("FileURL");
                _FileURL = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("FileURL");
                this.OnFileURLChanged();
            }
        }
        private global::System.String _FileURL;
        partial void OnFileURLChanging(global::System.String value);
        partial void OnFileURLChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.Guid> RoleID {
            get {
                return _RoleID;
            }
            set {
                this.OnRoleIDChanging(value);
                this.ReportPropertyChanging("RoleID");
                _RoleID = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("RoleID");
                this.OnRoleIDChanged();
            }
        }
        private Nullable<global::System.Guid> _RoleID;
        partial void OnRoleIDChanging(global::System.Nullable<global::System.Guid> value);
        partial void OnRoleIDChanged();
        #endregion

        #region Navigation Properties
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("ASPNETDBModel", "FK_Files_aspnet_Roles", "aspnet_Roles")]
        public aspnet_Roles aspnet_Roles {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<aspnet_Roles>("ASPNETDBModel.FK_Files_aspnet_Roles", "aspnet_Roles").Value;
            }
            set {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<aspnet_Roles>("ASPNETDBModel.FK_Files_aspnet_Roles", "aspnet_Roles").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<aspnet_Roles> aspnet_RolesReference {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<aspnet_Roles>("ASPNETDBModel.FK_Files_aspnet_Roles", "aspnet_Roles");
            }
            set {
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<aspnet_Roles>("ASPNETDBModel.FK_Files_aspnet_Roles", "aspnet_Roles", value);
                }
            }
        }
        #endregion

        internal sealed class FileMetadata {
            private FileMetadata() {
            }
            [global::System.ServiceModel.DomainServices.Server.IncludeAttribute()]
            public WebRSSBuilder.Web.aspnet_Roles aspnet_Roles {
                get;
                set;
            }
            [Key()]
            public int FileID {
                get;
                set;
            }
            [DisplayName("File Name")]
            [Required()]
            public string FileName {
                get;
                set;
            }
            [DisplayName("File URL")]
            [Required()]
            public string FileURL {
                get;
                set;
            }
            [DefaultValue(null)]
            [DisplayName("Role")]
            [Required()]
            public Nullable<global::System.Guid> RoleID {
                get;
                set;
            }
        }
    }
    
    #region User

    /// <summary>
    /// Custom user class which inherits from the generic <see cref="UserBase" /> type.
    /// </summary>
    public class User : UserBase {

        /// <summary>
        /// The nickname of the user used for display purposes
        /// </summary>
        public string FriendlyName { get; set; }

        /// <summary>
        /// The name that will be used to display the user.
        /// </summary>
        public string DisplayName {
            get { return string.IsNullOrEmpty(this.FriendlyName) ? this.Name : this.FriendlyName; }
        }
    }

    #endregion
}
