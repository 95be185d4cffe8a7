/*
 * Sends a password-recovery email for the given address by passing an HTML template path to
 * IEmailAddressService, then returns a fixed confirmation string. Any exception is logged and
 * turned into an Error.Unexpected result.
 */
using Application.Abstractions.Messaging;
using Application.Emailrequest;
using ErrorOr;
using Microsoft.Extensions.Logging;

namespace Application.Handlers.Commands.Users.RecoverPassword;

public sealed record PasswordRecoveryCommand(string Email) : ICommand<string?>;

internal sealed class ProcessPasswordRecoveryCommandHandler : ICommandHandler<PasswordRecoveryCommand, string?>
{
    private readonly IEmailAddressService _emailAddressService;
    private readonly ILogger<ProcessPasswordRecoveryCommandHandler> _logger;

    public ProcessPasswordRecoveryCommandHandler(
        IEmailAddressService _emailAddressService,
        ILogger<ProcessPasswordRecoveryCommandHandler> _logger)
    {
        this._emailAddressService = _emailAddressService;
        this._logger = _logger;
    }

    public async Task<ErrorOr<string?>> Handle(PasswordRecoveryCommand command, CancellationToken cancellationToken)
    {
        try
        {
            // The template is resolved against the application's base directory, not the working
            // directory, so the EmailTemplate folder must sit next to the deployed binaries.
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "EmailTemplate", "GetPasswordEmail.html");
            await _emailAddressService.ValidateTransactionAndSendMail(path, command.Email, "Password Recovery");
            // Success is reported as soon as the service call completes without throwing.
            return "Mail sent successfully. Please check your inbox or spam folder for the recovery email.";
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Unexpected error occurred while processing password recovery for email: {Email}",
                command.Email);
            // The exception details go only to the log; the caller gets a generic message.
            return Error.Unexpected("PasswordRecovery", "An unexpected error occurred while processing your request. Please try again later.");
        }
    }
}
