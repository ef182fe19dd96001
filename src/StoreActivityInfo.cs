/// <summary>
/// One store activity entry: type, title, day, description and background text.
/// </summary>
public class StoreActivityInfo
{
    public StoreActivityType type { get; set; }
    public string title { get; set; }
    public string day { get; set; }
    public string desc { get; set; }
    public string bg { get; set; }
}
