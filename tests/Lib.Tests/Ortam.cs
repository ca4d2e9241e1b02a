using Microsoft.Win32;
using Xunit;

namespace Lib.Tests
{
    /// <summary>
    /// The settings Lib reads from the registry, pointed at the SQL Server stand-in (POS and central
    /// databases), before any test of the "Ayar" collection runs.
    /// </summary>
    public class Ortam
    {
        public Ortam()
        {
            RegistryKey a = Registry.CurrentUser.CreateSubKey(@"Software\DalvoLin");
            foreach (var (ad, deger) in new[] { ("SQLServer", "127.0.0.1,1433"), ("SQLUser", "sa"), ("SQLPass", "<SQL_PASSWORD>"), ("SQLData", "RESTORAN"), ("MerkezSunucu", "127.0.0.1,1433"), ("MerkezParola", "<SQL_PASSWORD>") })
                a.SetValue(ad, deger);
            a.Flush();
        }
    }

    [CollectionDefinition("Ayar")]
    public class AyarKoleksiyonu : ICollectionFixture<Ortam> { }
}
