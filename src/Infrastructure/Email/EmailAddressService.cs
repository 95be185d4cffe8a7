/*
 * Sends mail and handles the verification mail. ValidateTransactionAndSendMail looks up the user,
 * stores a new verification token, and fills an HTML or text template with it. It then hands the
 * result to SendAsync, which delivers it by SMTP or to a pickup folder.
 */
using System.Net.Mail;
using Application.Emailrequest;
using Infrastructure.Data;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;

namespace Infrastructure.Email;

/// <summary>
/// Sends over SMTP with the Email settings; where Email:PickupDirectory is set, each mail is
/// written there as an .eml file instead.
/// </summary>
internal sealed class EmailAddressService(IConfiguration configuration, ApplicationDbContext context) : IEmailAddressService
{
    public async Task SendAsync(string to, string subject, string body)
    {
        // GetValue<int> yields 0 when Email:Port is absent.
        using var client = new SmtpClient(configuration["Email:Host"], configuration.GetValue<int>("Email:Port"));
        var pickupDirectory = configuration["Email:PickupDirectory"];
        if (!string.IsNullOrEmpty(pickupDirectory))
        {
            client.DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory;
            // CreateDirectory creates the folder if needed; FullName supplies the absolute path
            // that pickup delivery needs.
            client.PickupDirectoryLocation = Directory.CreateDirectory(pickupDirectory).FullName;
        }

        // The body is sent as HTML when its first non-blank character is '<': "  <p>Hi</p>" is
        // HTML, while "Hi <b>" is plain text.
        using var message = new MailMessage(configuration["Email:From"]!, to, subject, body)
        {
            IsBodyHtml = body.TrimStart().StartsWith('<')
        };
        await client.SendMailAsync(message);
    }

    public async Task ValidateTransactionAndSendMail(string templatePath, string email, string subject)
    {
        var user = await context.Users.FirstOrDefaultAsync(u => u.NormalizedEmail == email.ToUpperInvariant())
            ?? throw new InvalidOperationException($"No user has the e-mail {email}.");
        // The new token is saved, and Verified is reset, before the mail is sent, so a failed send
        // still leaves the old token replaced.
        user.VerificationToken = Guid.NewGuid().ToString();
        user.Verified = null;
        await context.SaveChangesAsync();

        // Only {{FirstName}} and {{VerificationToken}} are filled in; a null FirstName removes its
        // placeholder.
        var body = (await File.ReadAllTextAsync(templatePath))
            .Replace("{{FirstName}}", user.FirstName)
            .Replace("{{VerificationToken}}", user.VerificationToken);
        await SendAsync(user.Email!, subject, body);
    }
}
