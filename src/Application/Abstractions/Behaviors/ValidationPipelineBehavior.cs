/*
 * Wraps every MediatR request whose response is an ErrorOr, so the handler is reached only when
 * every validator passes.
 */
using ErrorOr;
using FluentValidation;
using MediatR;

namespace Application.Abstractions.Behaviors;

/// <summary>
/// Runs the request's validators and answers their failures as validation errors.
/// </summary>
internal sealed class ValidationPipelineBehavior<TRequest, TResponse>(IEnumerable<IValidator<TRequest>> validators)
    : IPipelineBehavior<TRequest, TResponse>
    where TRequest : notnull
    where TResponse : IErrorOr
{
    public async Task<TResponse> Handle(TRequest request, RequestHandlerDelegate<TResponse> next, CancellationToken cancellationToken)
    {
        // Every validator runs at the same time. With none registered, the results are empty and
        // the request goes straight on.
        var results = await Task.WhenAll(validators.Select(v => v.ValidateAsync(request, cancellationToken)));
        var errors = results.SelectMany(r => r.Errors)
            .Select(f => Error.Validation(f.PropertyName, f.ErrorMessage))
            .ToList();

        // The dynamic cast lets ErrorOr's implicit conversion from List<Error> build the concrete
        // TResponse at run time. A property with two failures yields two errors, each coded by its
        // property name.
        return errors.Count == 0 ? await next() : (dynamic)errors;
    }
}
