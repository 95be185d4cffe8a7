namespace Application.Emailrequest;

public interface IEmailAddressService
{
    Task SendAsync(string to, string subject, string body);

    /// <summary>
    /// Gives the user with this e-mail a new verification token, unused until a reset sets Verified,
    /// and mails it to them in the template; throws, sending nothing, when no user has the e-mail.
    /// </summary>
    Task ValidateTransactionAndSendMail(string templatePath, string email, string subject);
}
