/*
 * Carries a single PayerUtin value for a password request.
 */
using Application.Abstractions.Messaging;
using Serilog;
using SharedKernel;
namespace Application.Handlers.Commands.Users.GetPassword
{
    public sealed record GetPasswordRequest(
        string PayerUtin
        );
}
