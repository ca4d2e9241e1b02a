// TEMPORARY placeholders (owner deletes each line as the real type is written; file removed when empty)
namespace Lib.Ticari_1E_Fatura.Modul { class _M { } }
namespace Lib.Ticari_1E_Fatura.Yardimci { class _Y { } }
namespace Lib.selvevex {
    public class AmountType { }
    public class BinaryObjectType { }
    public class CodeType { }
    public class DateResponse { }
    public class DateType { }
    public class DocumentAccessInfo { }
    public class EntityBase { }
    public class GuestCheckCancellationContext { }
    public class GuestCheckDataResponse { }
    public class GuestCheckInfo { }
    public class GuestCheckInfoResponse { }
    public class IdentifierType { }
    public class IndicatorType { }
    public class MeasureType { }
    public class MerkezBilgiSorguSonuc { }
    public class NumericType { }
    public class PagedGuestCheckFilterContext { }
    public class PagedQueryContext { }
    public class ProductInformationRequest { }
    public class QuantityType { }
    public class Response { }
    public class ResponseOfHtmlViewResult { }
    public class ResponseOfListOfGuestCheckStatusInfo { }
    public class ResponseOfListOfGuestCheckStatusWithLogInfo { }
    public class ResponseOfPagedResponseOfGuestCheck { }
    public class ServisSonuc { }
    public class TextType { }
    public class TimeType { }
    public class TokenRequest { }
    public class WhoAmIInfo { }
    public class CharTwoFieldParamsType { }
    public class CustomerCreditInfo { }
    public class GuestCheckIdentity { }
    public class UserAccessToken { }
    public class UserVerificationInfo { }
}
namespace Lib.Ticari1EIrsaliye {
    public class checkServiceCompletedEventArgs { }
    public class getCustInvTypeCompletedEventArgs { }
    public class getDespStatusCompletedEventArgs { }
    public class getDespatchPDFCompletedEventArgs { }
    public class getEdocInfoCompletedEventArgs { }
    public class getForexCancelCompletedEventArgs { }
    public class getForexHtmlCompletedEventArgs { }
    public class getForexInfoByUUIDCompletedEventArgs { }
    public class getForexInfoListCompletedEventArgs { }
    public class getForexPDFCompletedEventArgs { }
    public class getForexStatusCompletedEventArgs { }
    public class getForexXMLCompletedEventArgs { }
    public class getInvApproveCompletedEventArgs { }
    public class getInvBasicInfoCompletedEventArgs { }
    public class getInvCancelCompletedEventArgs { }
    public class getInvInfoByUUIDCompletedEventArgs { }
    public class getInvListCompletedEventArgs { }
    public class getInvPDFCompletedEventArgs { }
    public class getInvStatusCompletedEventArgs { }
    public class getInvXMLCollCompletedEventArgs { }
    public class getInvXMLCompletedEventArgs { }
}
namespace Lib {
    public class Basket { }
    public class MaxijettResponse { }
    public class ReceiptInfo { }
    public class RocMobilRaporJsonModel { }
    public class RootCustomer { }
    public class RootEIrs { }
    public class RootTicari1EAdisyonPdfSonuc { }
    public class RootTicari1EAdisyonSonuc { }
    public class RootTicariKalanKontor { }
    public class Ticari1EFaturaGonderModel { }
    public class Ticari1EfKesSonuc { }
    public class Ticari1FaturaCevap { }
    public class ticari1Adisyon { }
}
