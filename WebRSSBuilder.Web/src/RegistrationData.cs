using System.ComponentModel.DataAnnotations;

namespace WebRSSBuilder.Web {
    using WebRSSBuilder.Web.Resources;

    /// <summary>
    /// Custom user registration type holding all required registration info.
    /// </summary>
    public sealed class RegistrationData {
        /// <summary>
        /// The user name the user wants to use.
        /// </summary>
        [Display(ResourceType = typeof(RegistrationDataResources), Name = "UserNameLabel", Order = 0)]
        [Required(ErrorMessageResourceType = typeof(ValidationErrorResources), ErrorMessageResourceName = "ValidationErrorRequiredField")]
        [RegularExpression(@"^[a-zA-Z0-9_]*$", ErrorMessageResourceType = typeof(ValidationErrorResources), ErrorMessageResourceName = "ValidationErrorInvalidUserName")]
        [StringLength(255, MinimumLength = 4, ErrorMessageResourceType = typeof(ValidationErrorResources), ErrorMessageResourceName = "ValidationErrorBadUserNameLength")]
        [Key]
        public string UserName { get; set; }

        /// <summary>
        /// The user's e-mail address
        /// </summary>
        [Display(ResourceType = typeof(RegistrationDataResources), Name = "EmailLabel", Order = 2)]
        [RegularExpression(@"^([\w-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([\w-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$", ErrorMessageResourceType = typeof(ValidationErrorResources), ErrorMessageResourceName = "ValidationErrorInvalidEmail")]
        [Required(ErrorMessageResourceType = typeof(ValidationErrorResources), ErrorMessageResourceName = "ValidationErrorRequiredField")]
        [Key]
        public string Email { get; set; }

        /// <summary>
        /// The user's friendly name (optional).
        /// </summary>
        [Display(ResourceType = typeof(RegistrationDataResources), Name = "FriendlyNameLabel", Description = "FriendlyNameDescription", Order = 1)]
        [StringLength(255, MinimumLength = 0, ErrorMessageResourceType = typeof(ValidationErrorResources), ErrorMessageResourceName = "ValidationErrorBadFriendlyNameLength")]
        public string FriendlyName { get; set; }

        /// <summary>
        /// The question to be used in the event the user forgets his/her password.
        /// </summary>
        [Display(ResourceType = typeof(RegistrationDataResources), Name = "SecurityQuestionLabel", Order = 5)]
        [Required(ErrorMessageResourceType = typeof(ValidationErrorResources), ErrorMessageResourceName = "ValidationErrorRequiredField")]
        public string Question { get; set; }

        /// <summary>
        /// The corresponding answer to the user's password recovery question.
        /// </summary>
        [Display(ResourceType = typeof(RegistrationDataResources), Name = "SecurityAnswerLabel", Order = 6)]
        [Required(ErrorMessageResourceType = typeof(ValidationErrorResources), ErrorMessageResourceName = "ValidationErrorRequiredField")]
        public string Answer { get; set; }
    }
}
