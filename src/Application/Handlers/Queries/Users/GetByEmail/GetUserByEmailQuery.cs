/*
 * Defines a query that carries an email address and expects a UserResponse as its result.
 */
using Application.Abstractions.Authentication.Custom;
using Application.Abstractions.Messaging;
using Domain.Application;
using ErrorOr;
using SharedKernel;

namespace Application.Handlers.Queries.Users.GetByEmail;

public sealed record GetUserByEmailQuery(string Email) : IQuery<UserResponse>;
