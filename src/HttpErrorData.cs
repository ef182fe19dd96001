/// <summary>
/// Http Error data
/// </summary>
public class HttpErrorData
{
    public HttpErrorMessage error_data { get; set; }
}
