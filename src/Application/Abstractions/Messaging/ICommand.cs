using ErrorOr;
using MediatR;

namespace Application.Abstractions.Messaging;

public interface ICommand<TResponse> : IRequest<ErrorOr<TResponse>>;

public interface ICommandHandler<in TCommand, TResponse> : IRequestHandler<TCommand, ErrorOr<TResponse>>
    where TCommand : ICommand<TResponse>;

public interface IQuery<TResponse> : IRequest<ErrorOr<TResponse>>;

public interface IQueryHandler<in TQuery, TResponse> : IRequestHandler<TQuery, ErrorOr<TResponse>>
    where TQuery : IQuery<TResponse>;

/// <summary>
/// A marker that commands carry; no pipeline behaviour reads it yet.
/// </summary>
public interface ITransactional;
