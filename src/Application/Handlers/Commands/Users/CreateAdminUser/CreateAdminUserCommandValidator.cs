/*
 * Rejects a CreateAdminUserCommand unless first name, email, phone number and username are
 * non-empty and the email is well formed. TypeId must be exactly "2" or "6", which are the only
 * values the handler's role and suffix choices expect.
 */
using FluentValidation;

namespace Application.Handlers.Commands.Users.CreateAdminUser
{
    internal sealed class CreateAdminUserCommandValidator
        : AbstractValidator<CreateAdminUserCommand>
    {
        public CreateAdminUserCommandValidator()
        {
            RuleFor(c => c.FirstName)
                .NotEmpty();

            RuleFor(c => c.Email)
                .NotEmpty()
                .EmailAddress();

            RuleFor(c => c.PhoneNumber)
                .NotEmpty();

            RuleFor(c => c.UserName)
                .NotEmpty();

            RuleFor(c => c.TypeId)
                .NotEmpty()
                .Must(typeId => typeId == "2" || typeId == "6")
                .WithMessage("TypeId must be either '2' for Admin or '6' for Report user");
        }
    }
}
