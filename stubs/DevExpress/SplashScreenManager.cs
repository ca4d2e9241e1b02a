// Stand-in for DevExpress.XtraSplashScreen (DevExpress is not served by any registry). TEMPORARY: filled by its owner.
namespace DevExpress.XtraSplashScreen { public class _S { } }
