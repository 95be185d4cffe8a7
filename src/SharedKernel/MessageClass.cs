namespace SharedKernel;

/// <summary>
/// The reply most handlers give: a status (1 for success), a message and an optional payload.
/// </summary>
public sealed class MessageClass
{
    public int StatusId { get; set; }

    public string? Message { get; set; }

    public object? Data { get; set; }
}
