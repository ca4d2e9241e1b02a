// TEMPORARY placeholders (owner deletes each line as the real type is written; file removed when empty)
namespace DevExpress.XtraPrinting { class _a { } }
namespace DevExpress.XtraReports.UI { class _a { } }
