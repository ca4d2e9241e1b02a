namespace Lib
{
    /// <summary>
    /// Imported by dbHelper.cs (using static); nothing from it is used in this repository.
    /// </summary>
    public static class ModulYardimcisi
    {
    }
}
