/*
 * Defines a password-retrieval command that carries a payer identifier, and a FluentValidation
 * validator that rejects the command when that identifier is empty.
 */
using Application.Abstractions.Messaging;
using ErrorOr;
using FluentValidation;
using SharedKernel;

namespace Application.Handlers.Commands.Users.GetPassword;

public sealed record GetPasswordCommand(string PayerUtin) : ICommand<MessageClass?>;

internal sealed class GetPasswordCommandValidator : AbstractValidator<GetPasswordCommand>
{
    public GetPasswordCommandValidator()
    {
        RuleFor(c => c.PayerUtin).NotEmpty();
    }
}
