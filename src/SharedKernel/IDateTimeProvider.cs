/*
 * Gives the current UTC time; DateTimeProvider reads the system clock.
 */
namespace SharedKernel;

public interface IDateTimeProvider
{
    DateTime UtcNow { get; }
}
