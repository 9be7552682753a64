using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.ServiceModel.DomainServices.Hosting;
using System.ServiceModel.DomainServices.Server;
using System.Web.Profile;
using System.Web.Security;

namespace WebRSSBuilder.Web {
    using WebRSSBuilder.Web.Resources;

    /// <summary>
    /// Service containing methods for user registration and administration.
    /// </summary>
    [EnableClientAccess]
    public class UserRegistrationService : DomainService {
        /// <summary>
        /// The default role to which users are added
        /// </summary>
        public const string DefaultRole = "Registered Users";

        /// <summary>
        /// Creates a user using the specified user data and password.
        /// </summary>
        /// <param name="user">The user to create.</param>
        /// <param name="password">The password.</param>
        /// <returns>Whether the operation succeeded (plus any additional details).</returns>
        [Invoke(HasSideEffects = true)]
        public CreateUserStatus CreateUser(
            RegistrationData user,
            [Required(ErrorMessageResourceType = typeof(ValidationErrorResources), ErrorMessageResourceName = "ValidationErrorRequiredField")]
            [StringLength(50, MinimumLength = 7, ErrorMessageResourceType = typeof(ValidationErrorResources), ErrorMessageResourceName = "ValidationErrorBadPasswordLength")]
            [RegularExpression("^.*[^a-zA-Z0-9].*$", ErrorMessageResourceType = typeof(ValidationErrorResources), ErrorMessageResourceName = "ValidationErrorBadPasswordStrength")]
            string password) {
            // If we've negotiated to here, we assume the client UI has ensured the passwords all match.
            if (user == null) {
                throw new System.ArgumentNullException("user");
            }

            // ensure the default role exists before attempting to create
            if (!Roles.RoleExists(DefaultRole)) {
                // AddUserToRole needs the role to exist, so it is created here on first use even
                // if the user creation below then fails.
                Roles.CreateRole(DefaultRole);
            }

            // do the initial create
            MembershipCreateStatus createStatus;
            // The out-status overload reports failures through createStatus instead of throwing.
            // The account is created approved, and the null provider key leaves key generation to
            // the provider.
            Membership.CreateUser(
                user.UserName,
                password,
                user.Email,
                user.Question,
                user.Answer,
                true,
                null,
                out createStatus);

            // Stop before the role and profile steps, because the user does not exist when the
            // status is not Success.
            if (createStatus != MembershipCreateStatus.Success) {
                return ConvertStatus(createStatus);
            }

            // add to role
            Roles.AddUserToRole(user.UserName, DefaultRole);

            // create profile
            ProfileBase profile = ProfileBase.Create(user.UserName, true);
            // FriendlyName is optional and may be null. The property name must match a profile
            // property the configured provider defines.
            profile.SetPropertyValue("FriendlyName", user.FriendlyName);
            // Without Save the profile value is not persisted.
            profile.Save();

            // Reached only when the membership user exists, is in DefaultRole and has a saved
            // profile.
            return CreateUserStatus.Success;
        }

        /// <summary>
        /// This method will return list of user for build-in authentication system.  This method
        /// is only provided to support the generated sample code, and you should replace it with 
        /// your own values.
        /// </summary>
        /// <returns>Returns all user records.</returns>
        public IEnumerable<RegistrationData> GetUsers() {
            throw new System.NotSupportedException();
        }

        #region Helper Method(s)

        /// <summary>
        /// Converts Create status to custom CreateUserStatus
        /// </summary>
        /// <param name="createStatus">The create status enum from membership system.</param>
        /// <returns>The custom CreateUserStatus.</returns>
        private static CreateUserStatus ConvertStatus(MembershipCreateStatus createStatus) {
            switch (createStatus) {
                case MembershipCreateStatus.Success:
                    return CreateUserStatus.Success;

                case MembershipCreateStatus.InvalidUserName:
                    return CreateUserStatus.InvalidUserName;

                case MembershipCreateStatus.InvalidPassword:
                    return CreateUserStatus.InvalidPassword;

                case MembershipCreateStatus.InvalidQuestion:
                    return CreateUserStatus.InvalidQuestion;

                case MembershipCreateStatus.InvalidAnswer:
                    return CreateUserStatus.InvalidAnswer;

                case MembershipCreateStatus.InvalidEmail:
                    return CreateUserStatus.InvalidEmail;

                case MembershipCreateStatus.DuplicateUserName:
                    return CreateUserStatus.DuplicateUserName;

                case MembershipCreateStatus.DuplicateEmail:
                    return CreateUserStatus.DuplicateEmail;

                // Any membership status not listed above, such as a provider error or a rejected
                // user, becomes the generic Failure.
                default:
                    return CreateUserStatus.Failure;
            }
        }

        #endregion
    }
}
