/*
 * Parameterless query for the state list, sent through the project's IQuery abstraction.
 */
using Application.Abstractions.Messaging;
using Domain.External.Dtos.States;
using ErrorOr;

namespace Application.Handlers.Queries.States.GetStateList;

public sealed record GetStateListQuery: IQuery<List<StateDto>>;
