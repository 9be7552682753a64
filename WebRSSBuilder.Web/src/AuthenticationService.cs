using System.ServiceModel.DomainServices.Hosting;
using System.ServiceModel.DomainServices.Server.ApplicationServices;

namespace WebRSSBuilder.Web {
    /// <summary>
    /// The authentication service to use for login, logout and retrieving user information.
    /// This custom version uses a custom user class type.
    /// </summary>
    [EnableClientAccess]
    public class AuthenticationService : AuthenticationBase<User> {
    }
}
