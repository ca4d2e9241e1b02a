namespace Lib.Ticari1EIrsaliye
{
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.9221.0")]
    public delegate void checkServiceCompletedEventHandler(object sender, checkServiceCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.9221.0")]
    public delegate void getCustInvTypeCompletedEventHandler(object sender, getCustInvTypeCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.9221.0")]
    public delegate void getDespStatusCompletedEventHandler(object sender, getDespStatusCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.9221.0")]
    public delegate void getDespatchPDFCompletedEventHandler(object sender, getDespatchPDFCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.9221.0")]
    public delegate void getEdocInfoCompletedEventHandler(object sender, getEdocInfoCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.9221.0")]
    public delegate void getForexCancelCompletedEventHandler(object sender, getForexCancelCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.9221.0")]
    public delegate void getForexHtmlCompletedEventHandler(object sender, getForexHtmlCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.9221.0")]
    public delegate void getForexInfoByUUIDCompletedEventHandler(object sender, getForexInfoByUUIDCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.9221.0")]
    public delegate void getForexInfoListCompletedEventHandler(object sender, getForexInfoListCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.9221.0")]
    public delegate void getForexPDFCompletedEventHandler(object sender, getForexPDFCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.9221.0")]
    public delegate void getForexStatusCompletedEventHandler(object sender, getForexStatusCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.9221.0")]
    public delegate void getForexXMLCompletedEventHandler(object sender, getForexXMLCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.9221.0")]
    public delegate void getInvApproveCompletedEventHandler(object sender, getInvApproveCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.9221.0")]
    public delegate void getInvBasicInfoCompletedEventHandler(object sender, getInvBasicInfoCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.9221.0")]
    public delegate void getInvCancelCompletedEventHandler(object sender, getInvCancelCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.9221.0")]
    public delegate void getInvInfoByUUIDCompletedEventHandler(object sender, getInvInfoByUUIDCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.9221.0")]
    public delegate void getInvListCompletedEventHandler(object sender, getInvListCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.9221.0")]
    public delegate void getInvPDFCompletedEventHandler(object sender, getInvPDFCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.9221.0")]
    public delegate void getInvStatusCompletedEventHandler(object sender, getInvStatusCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.9221.0")]
    public delegate void getInvXMLCollCompletedEventHandler(object sender, getInvXMLCollCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.9221.0")]
    public delegate void getInvXMLCompletedEventHandler(object sender, getInvXMLCompletedEventArgs e);
}
