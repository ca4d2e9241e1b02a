namespace Lib
{
    /// <summary>
    /// Empty class: it declares no members and holds no enum types.
    /// </summary>
    public class Enums
    {

    }
}
