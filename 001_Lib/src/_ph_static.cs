// TEMPORARY placeholders (owner deletes each line as the real type is written; file removed when empty)
namespace Lib { public static class ModulYardimcisi { } }
namespace Lib.Printing { class _P { } }
namespace Lib.DataModel { class _D { } }
namespace DevExpress.XtraPrinting { class _a { } }
namespace DevExpress.XtraReports.UI { class _a { } }
namespace DevExpress.XtraReports.Parameters { class _a { } }
namespace DevExpress.XtraPrinting.BarCode { class _a { } }
namespace DevExpress.Utils { class _a { } }
namespace DevExpress.LookAndFeel { class _a { } }
namespace DevExpress.Data.Filtering { class _a { } }
namespace Lib {
    public class WaitForm1 { }
    public class SplashScreen1 { }
}
