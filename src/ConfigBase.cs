/// <summary>
/// Empty base type that `ConfigTable&lt;T&gt;` requires its element type to derive from.
/// </summary>
public class ConfigBase
{
    
}
