/*
 * Handles a GetPasswordCommand by returning a new, empty MessageClass. The constructor copies a
 * user repository, a logger, a date provider, a context seed, configuration, an identity service
 * and app settings into fields. Any exception inside Handle is logged as critical with the
 * command's PayerUtin and returned as a database error instead of propagating.
 */
using Application.Abstractions.Authentication.KeyCloak;
using Application.Abstractions.Data;
using Application.Abstractions.EntityRepositories.Users;
using Application.Abstractions.Messaging;
using Application.Helper;
using Dapper;
using ErrorOr;
using Microsoft.AspNetCore.Identity;
using Microsoft.Data.SqlClient;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Serilog;
using SharedKernel;
using System.Text.Json;

namespace Application.Handlers.Commands.Users.GetPassword
{
    internal sealed class GetPasswordHandler(
        IUserRespository iUserRespository, 
        ILogger<GetPasswordHandler> logger,

        IDateTimeProvider iDateTimeProvider,
        IContextSeed iContextSeed,
       IConfiguration configuration,
        IKeyCloakService keyCloakService,

        IOptions<AppSettings> appsettings
        )
        : ICommandHandler<GetPasswordCommand, MessageClass>
    {
        private readonly ILogger<GetPasswordHandler> _logger = logger;
        private readonly IUserRespository _iUserRespository = iUserRespository;
        private readonly IDateTimeProvider _iDateTimeProvider = iDateTimeProvider;
        private readonly IContextSeed _iContextSeed = iContextSeed;
        private readonly IConfiguration _iconfiguration = configuration;
        private readonly IKeyCloakService _iKeyCloakService = keyCloakService;

        /// <summary>
        /// A null options value fails construction with ArgumentNullException, so the handler
        /// cannot be created without AppSettings.
        /// </summary>
        private readonly AppSettings appsettings = appsettings.Value ?? throw new ArgumentNullException(nameof(appsettings), "AppSettings cannot be null");
        public async Task<ErrorOr<MessageClass>> Handle(
            GetPasswordCommand command
            , CancellationToken cancellationToken)
        {
            try
            {
                return new MessageClass();
            }
            catch (Exception e)
            {
                // The returned error message includes the PayerUtin, and its detail holds the full
                // exception text, stack trace included.
                _logger.LogCritical(e, "Error creating user account for Payer Id. {@Id}", command.PayerUtin);
                return Errors.Infrastructure.DatabaseError(
                    $"Failed to process request {command.PayerUtin}",
                    e.ToString());
            }
        }
    }
}
