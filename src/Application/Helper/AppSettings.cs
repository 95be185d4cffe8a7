namespace Application.Helper;

/// <summary>
/// The AppSettings section of the configuration; no member of it is read yet.
/// </summary>
public class AppSettings;
