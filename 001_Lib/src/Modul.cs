namespace Lib
{
    /// <summary>
    /// Licensed modules. Paket (package/delivery) is false unless licensed; nothing here grants it.
    /// </summary>
    public static class Modul
    {
        public static bool Paket { get; }
    }
}
