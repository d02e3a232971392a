/// <summary>
/// Two values, Failed (0) and NetworkIssue (1), numbered by C# defaults.
/// </summary>
public enum StatusOfWebService
{
    Failed,
    NetworkIssue
}
