/*
 * Numbered outcomes of creating a user: 0 is Success, 1 to 7 are specific invalid or duplicate
 * fields, and 8 is Failure.
 */
namespace WebRSSBuilder.Web {
    /// <summary>
    /// The result of UserRegistrationService.CreateUser.
    /// </summary>
    public enum CreateUserStatus {
        Success = 0,
        InvalidUserName = 1,
        InvalidPassword = 2,
        InvalidQuestion = 3,
        InvalidAnswer = 4,
        InvalidEmail = 5,
        DuplicateUserName = 6,
        DuplicateEmail = 7,
        Failure = 8,
    }
}
