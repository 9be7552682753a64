// Stand-in for WCF RIA Services' System.ServiceModel.DomainServices.Server.ApplicationServices
// (not served here): log in and out and get the user through ASP.NET's membership, roles, profile
// and Forms authentication.
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using System.Web;
using System.Web.Profile;
using System.Web.Security;

namespace System.ServiceModel.DomainServices.Server.ApplicationServices
{
    public class UserBase
    {
        public string Name { get; set; }

        public IEnumerable<string> Roles { get; set; }
    }

    public abstract class AuthenticationBase<T> : DomainService where T : UserBase, new()
    {
        /// <summary>The signed-in user, or null when the name and password do not match.</summary>
        public T Login(string userName, string password, bool isPersistent, string customData)
        {
            if (!Membership.ValidateUser(userName, password))
                return null;
            if (HttpContext.Current != null)
                FormsAuthentication.SetAuthCookie(userName, isPersistent);
            return GetUser(userName);
        }

        /// <summary>Signs out and returns the anonymous user.</summary>
        public T Logout()
        {
            if (HttpContext.Current != null)
                FormsAuthentication.SignOut();
            return GetUser(null);
        }

        /// <summary>The user of the service context, or the anonymous user.</summary>
        public T GetUser()
        {
            IPrincipal principal = ServiceContext.User;
            return GetUser(principal != null && principal.Identity.IsAuthenticated ? principal.Identity.Name : null);
        }

        /// <summary>
        /// Name, roles and each profile property that T declares; the anonymous user has an empty
        /// name and no roles.
        /// </summary>
        T GetUser(string userName)
        {
            T user = new T { Name = userName ?? "", Roles = new string[0] };
            if (userName == null)
                return user;
            user.Roles = System.Web.Security.Roles.GetRolesForUser(userName);
            ProfileBase profile = ProfileBase.Create(userName, true);
            foreach (var property in typeof(T).GetProperties().Where(p => p.DeclaringType == typeof(T) && p.CanWrite))
                property.SetValue(user, profile.GetPropertyValue(property.Name));
            return user;
        }
    }
}
