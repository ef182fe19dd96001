/// <summary>
/// Http Error Message
/// </summary>
public class HttpErrorMessage
{
    public string message { get; set; }

    public ErrorData data { get; set; }
}
