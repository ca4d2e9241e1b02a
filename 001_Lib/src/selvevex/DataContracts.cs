/*
 * Defines the XmlSerializer data types exchanged with the guest-check service. A Response envelope
 * carries IsSucceded and Message as attributes, and its subclasses each add one typed Value.
 * EntityBase-derived payloads hold checks, lines, filters, tokens and lookups. Each property
 * setter stores its backing field and then raises PropertyChanged with the property's name, so a
 * listener sees each assignment. XmlInclude attributes on Response, GuestCheckStatusInfo and
 * PagedQueryContext let a member declared as the base type carry a derived instance marked by
 * xsi:type. The empty schema types at the end hold no members and serialize as empty elements.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

// Data types of the guest-check (e-Adisyon) integration contract. The contract uses XmlSerializer
// (XmlSerializerFormat), so like Reference.cs these carry XmlType namespaces: http://tempuri.org/
// for the service's own types, XMLDSig 1.1 and UBL unqualified data types for the schema types.
// Simple values travel as XML attributes (as in FlagResponse/StringResponse), lists as repeated
// elements.
namespace Lib.selvevex {

    /// <summary>
    /// Without these entries XmlSerializer rejects a derived instance placed where Response is
    /// declared, throwing InvalidOperationException for an unexpected type. With them it writes
    /// xsi:type, for example xsi:type="DateResponse", and reads the matching subclass back. A new
    /// response subclass needs its own entry here.
    /// </summary>
    [XmlInclude(typeof(DateResponse))]
    [XmlInclude(typeof(StringResponse))]
    [XmlInclude(typeof(FlagResponse))]
    [XmlInclude(typeof(ResponseOfUserAccessToken))]
    [XmlInclude(typeof(ResponseOfUserVerificationInfo))]
    [XmlInclude(typeof(ResponseOfMerkezBilgiSorguSonuc))]
    [XmlInclude(typeof(ResponseOfListOfCustomerCreditInfo))]
    [XmlInclude(typeof(GuestCheckIdentityResponse))]
    [XmlInclude(typeof(ResponseOfHtmlViewResult))]
    [XmlInclude(typeof(GuestCheckInfoResponse))]
    [XmlInclude(typeof(GuestCheckDataResponse))]
    [XmlInclude(typeof(ResponseOfListOfGuestCheckStatusInfo))]
    [XmlInclude(typeof(ResponseOfListOfGuestCheckStatusWithLogInfo))]
    [XmlInclude(typeof(ResponseOfPagedResponseOfGuestCheck))]
    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(Namespace="http://tempuri.org/")]
    public class Response : INotifyPropertyChanged {
        /// <summary>
        /// Unset fields keep their defaults: a reply without the IsSucceded attribute deserializes
        /// as false and so reads as a failure, and a missing Message stays null.
        /// </summary>
        private bool isSuccededField;
        private string messageField;

        /// <summary>
        /// The attribute name on the wire is the property name as spelled, IsSucceded; renaming the
        /// property changes the XML unless an AttributeName is given.
        /// </summary>
        [XmlAttribute()]
        public bool IsSucceded { get { return this.isSuccededField; } set { this.isSuccededField = value; this.RaisePropertyChanged("IsSucceded"); } }

        [XmlAttribute()]
        public string Message { get { return this.messageField; } set { this.messageField = value; this.RaisePropertyChanged("Message"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            // The handler is copied to a local first so that a subscriber removed by another
            // thread between the null check and the call cannot turn the invoke into a
            // NullReferenceException.
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(Namespace="http://tempuri.org/")]
    public class DateResponse : Response {
        private DateTime valueField;

        /// <summary>
        /// As an attribute the DateTime is written as xs:dateTime; when the attribute is absent
        /// Value stays DateTime.MinValue rather than null, since the type is not nullable.
        /// </summary>
        [XmlAttribute()]
        public DateTime Value { get { return this.valueField; } set { this.valueField = value; this.RaisePropertyChanged("Value"); } }
    }

    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(Namespace="http://tempuri.org/")]
    public class ResponseOfHtmlViewResult : Response {
        /// <summary>
        /// Value stays null when the reply has no Value element, and a null HtmlViewResult is
        /// written as no element at all.
        /// </summary>
        private HtmlViewResult valueField;

        /// <summary>
        /// Value is a child element because a complex type cannot be an attribute. Order=0 puts it
        /// first in the element sequence, and XmlSerializer requires every element member of a type
        /// to carry an Order once one does, so a new element member here needs one too.
        /// </summary>
        [XmlElement(Order=0)]
        public HtmlViewResult Value { get { return this.valueField; } set { this.valueField = value; this.RaisePropertyChanged("Value"); } }
    }

    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(Namespace="http://tempuri.org/")]
    public class GuestCheckInfoResponse : Response {
        private GuestCheckInfo valueField;

        [XmlElement(Order=0)]
        public GuestCheckInfo Value { get { return this.valueField; } set { this.valueField = value; this.RaisePropertyChanged("Value"); } }
    }

    /// <summary>Document bytes: the PDF view, or the stored guest check as XML.</summary>
    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(Namespace="http://tempuri.org/")]
    public class GuestCheckDataResponse : Response {
        private byte[] valueField;

        /// <summary>
        /// DataType base64Binary writes the bytes as base64 text inside one Value element; three
        /// bytes become four characters, and a null array writes no element.
        /// </summary>
        [XmlElement(DataType="base64Binary", Order=0)]
        public byte[] Value { get { return this.valueField; } set { this.valueField = value; this.RaisePropertyChanged("Value"); } }
    }

    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(Namespace="http://tempuri.org/")]
    public class ResponseOfListOfGuestCheckStatusInfo : Response {
        private GuestCheckStatusInfo[] valueField;

        /// <summary>
        /// Naming the array element Value flattens it: three statuses become three sibling Value
        /// elements with no wrapper element around them.
        /// </summary>
        [XmlElement("Value", Order=0)]
        public GuestCheckStatusInfo[] Value { get { return this.valueField; } set { this.valueField = value; this.RaisePropertyChanged("Value"); } }
    }

    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(Namespace="http://tempuri.org/")]
    public class ResponseOfListOfGuestCheckStatusWithLogInfo : Response {
        private GuestCheckStatusWithLogInfo[] valueField;

        /// <summary>
        /// Each item here is the log-bearing subclass, so every Value element carries the inherited
        /// Id, Number and Status attributes plus its own repeated Log children.
        /// </summary>
        [XmlElement("Value", Order=0)]
        public GuestCheckStatusWithLogInfo[] Value { get { return this.valueField; } set { this.valueField = value; this.RaisePropertyChanged("Value"); } }
    }

    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(Namespace="http://tempuri.org/")]
    public class ResponseOfPagedResponseOfGuestCheck : Response {
        private PagedResponseOfGuestCheck valueField;

        /// <summary>
        /// The page object arrives as a single Value element whose attributes give the counts and
        /// whose Item children hold the checks.
        /// </summary>
        [XmlElement(Order=0)]
        public PagedResponseOfGuestCheck Value { get { return this.valueField; } set { this.valueField = value; this.RaisePropertyChanged("Value"); } }
    }

    /// <summary>Property-changed plumbing shared by the non-response types below.</summary>
    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(Namespace="http://tempuri.org/")]
    public class EntityBase : INotifyPropertyChanged {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Same copy-then-invoke pattern as Response, repeated here because Response does not
        /// derive from EntityBase.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>One guest check. Id, Number, Status and PayableAmount are set by the service.</summary>
    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(Namespace="http://tempuri.org/")]
    public class GuestCheckInfo : EntityBase {
        /// <summary>
        /// The strings default to null and are then left out of the XML. IssueDate and
        /// PayableAmount are value types and are always written, as DateTime.MinValue and 0 when
        /// never set.
        /// </summary>
        private string idField;
        private string numberField;
        private string statusField;
        private string localReferenceIdField;
        private string tableNameField;
        private DateTime issueDateField;
        private decimal payableAmountField;
        private GuestCheckLine[] linesField;

        [XmlAttribute()]
        public string Id { get { return this.idField; } set { this.idField = value; this.RaisePropertyChanged("Id"); } }

        [XmlAttribute()]
        public string Number { get { return this.numberField; } set { this.numberField = value; this.RaisePropertyChanged("Number"); } }

        [XmlAttribute()]
        public string Status { get { return this.statusField; } set { this.statusField = value; this.RaisePropertyChanged("Status"); } }

        [XmlAttribute()]
        public string LocalReferenceId { get { return this.localReferenceIdField; } set { this.localReferenceIdField = value; this.RaisePropertyChanged("LocalReferenceId"); } }

        [XmlAttribute()]
        public string TableName { get { return this.tableNameField; } set { this.tableNameField = value; this.RaisePropertyChanged("TableName"); } }

        [XmlAttribute()]
        public DateTime IssueDate { get { return this.issueDateField; } set { this.issueDateField = value; this.RaisePropertyChanged("IssueDate"); } }

        /// <summary>
        /// The decimal is written with invariant formatting, so 12.5 goes out as 12.5 whatever the
        /// machine's culture.
        /// </summary>
        [XmlAttribute()]
        public decimal PayableAmount { get { return this.payableAmountField; } set { this.payableAmountField = value; this.RaisePropertyChanged("PayableAmount"); } }

        /// <summary>
        /// Lines flatten into repeated Line elements; this is the only element member of the type,
        /// and it follows all the attributes above.
        /// </summary>
        [XmlElement("Line", Order=0)]
        public GuestCheckLine[] Lines { get { return this.linesField; } set { this.linesField = value; this.RaisePropertyChanged("Lines"); } }
    }

    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(Namespace="http://tempuri.org/")]
    public class GuestCheckLine : EntityBase {
        /// <summary>
        /// Quantity and UnitPrice are decimals and VatRate is an int, so the rate carries no
        /// fractional part; nothing in this type multiplies them into a line total.
        /// </summary>
        private string nameField;
        private decimal quantityField;
        private decimal unitPriceField;
        private int vatRateField;

        [XmlAttribute()]
        public string Name { get { return this.nameField; } set { this.nameField = value; this.RaisePropertyChanged("Name"); } }

        [XmlAttribute()]
        public decimal Quantity { get { return this.quantityField; } set { this.quantityField = value; this.RaisePropertyChanged("Quantity"); } }

        [XmlAttribute()]
        public decimal UnitPrice { get { return this.unitPriceField; } set { this.unitPriceField = value; this.RaisePropertyChanged("UnitPrice"); } }

        [XmlAttribute()]
        public int VatRate { get { return this.vatRateField; } set { this.vatRateField = value; this.RaisePropertyChanged("VatRate"); } }
    }

    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(Namespace="http://tempuri.org/")]
    public class GuestCheckIdentity : EntityBase {
        /// <summary>
        /// Carries only the three identifiers, under the same attribute names GuestCheckInfo uses,
        /// without status, amounts or lines.
        /// </summary>
        private string idField;
        private string numberField;
        private string localReferenceIdField;

        [XmlAttribute()]
        public string Id { get { return this.idField; } set { this.idField = value; this.RaisePropertyChanged("Id"); } }

        [XmlAttribute()]
        public string Number { get { return this.numberField; } set { this.numberField = value; this.RaisePropertyChanged("Number"); } }

        [XmlAttribute()]
        public string LocalReferenceId { get { return this.localReferenceIdField; } set { this.localReferenceIdField = value; this.RaisePropertyChanged("LocalReferenceId"); } }
    }

    /// <summary>
    /// Lets an element declared as GuestCheckStatusInfo hold the log-bearing subclass, which is
    /// then tagged with xsi:type when written.
    /// </summary>
    [XmlInclude(typeof(GuestCheckStatusWithLogInfo))]
    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(Namespace="http://tempuri.org/")]
    public class GuestCheckStatusInfo : EntityBase {
        private string idField;
        private string numberField;
        private string statusField;

        [XmlAttribute()]
        public string Id { get { return this.idField; } set { this.idField = value; this.RaisePropertyChanged("Id"); } }

        [XmlAttribute()]
        public string Number { get { return this.numberField; } set { this.numberField = value; this.RaisePropertyChanged("Number"); } }

        [XmlAttribute()]
        public string Status { get { return this.statusField; } set { this.statusField = value; this.RaisePropertyChanged("Status"); } }
    }

    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(Namespace="http://tempuri.org/")]
    public class GuestCheckStatusWithLogInfo : GuestCheckStatusInfo {
        /// <summary>
        /// Logs is the subclass's only addition; its strings are written as repeated Log elements
        /// after the inherited attributes, and a null array writes none.
        /// </summary>
        private string[] logsField;

        [XmlElement("Log", Order=0)]
        public string[] Logs { get { return this.logsField; } set { this.logsField = value; this.RaisePropertyChanged("Logs"); } }
    }

    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(Namespace="http://tempuri.org/")]
    public class HtmlViewResult : EntityBase {
        private string htmlField;

        /// <summary>
        /// Html is an element rather than an attribute, so the markup travels as escaped element
        /// text, with &lt; written as &amp;lt;.
        /// </summary>
        [XmlElement(Order=0)]
        public string Html { get { return this.htmlField; } set { this.htmlField = value; this.RaisePropertyChanged("Html"); } }
    }

    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(Namespace="http://tempuri.org/")]
    public class PagedResponseOfGuestCheck : EntityBase {
        /// <summary>
        /// TotalCount, PageIndex and PageSize are plain ints filled from the reply; this type
        /// checks none of them against the length of Items.
        /// </summary>
        private int totalCountField;
        private int pageIndexField;
        private int pageSizeField;
        private GuestCheckInfo[] itemsField;

        [XmlAttribute()]
        public int TotalCount { get { return this.totalCountField; } set { this.totalCountField = value; this.RaisePropertyChanged("TotalCount"); } }

        [XmlAttribute()]
        public int PageIndex { get { return this.pageIndexField; } set { this.pageIndexField = value; this.RaisePropertyChanged("PageIndex"); } }

        [XmlAttribute()]
        public int PageSize { get { return this.pageSizeField; } set { this.pageSizeField = value; this.RaisePropertyChanged("PageSize"); } }

        /// <summary>
        /// Each check on the page is an Item element holding a full GuestCheckInfo, lines included.
        /// </summary>
        [XmlElement("Item", Order=0)]
        public GuestCheckInfo[] Items { get { return this.itemsField; } set { this.itemsField = value; this.RaisePropertyChanged("Items"); } }
    }

    /// <summary>
    /// Lets a PagedGuestCheckFilterContext stand wherever PagedQueryContext is declared; it is
    /// written with xsi:type so its date and status attributes survive serialization.
    /// </summary>
    [XmlInclude(typeof(PagedGuestCheckFilterContext))]
    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(Namespace="http://tempuri.org/")]
    public class PagedQueryContext : EntityBase {
        /// <summary>
        /// Both ints default to 0 and are always written, so a context sent without setting them
        /// carries page index 0 and page size 0.
        /// </summary>
        private int pageIndexField;
        private int pageSizeField;

        [XmlAttribute()]
        public int PageIndex { get { return this.pageIndexField; } set { this.pageIndexField = value; this.RaisePropertyChanged("PageIndex"); } }

        [XmlAttribute()]
        public int PageSize { get { return this.pageSizeField; } set { this.pageSizeField = value; this.RaisePropertyChanged("PageSize"); } }
    }

    /// <summary>Guest checks issued between StartDate and EndDate, optionally of one Status.</summary>
    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(Namespace="http://tempuri.org/")]
    public class PagedGuestCheckFilterContext : PagedQueryContext {
        /// <summary>
        /// StartDate and EndDate are value types and are always sent, as DateTime.MinValue if never
        /// set; Status is a string, so an unset Status sends no attribute.
        /// </summary>
        private DateTime startDateField;
        private DateTime endDateField;
        private string statusField;

        /// <summary>
        /// XmlSerializer writes a DateTime according to its Kind: a Utc value ends in Z, a Local
        /// one carries the machine's offset and an Unspecified one has no zone. The same clock time
        /// can therefore reach the service as different instants.
        /// </summary>
        [XmlAttribute()]
        public DateTime StartDate { get { return this.startDateField; } set { this.startDateField = value; this.RaisePropertyChanged("StartDate"); } }

        [XmlAttribute()]
        public DateTime EndDate { get { return this.endDateField; } set { this.endDateField = value; this.RaisePropertyChanged("EndDate"); } }

        [XmlAttribute()]
        public string Status { get { return this.statusField; } set { this.statusField = value; this.RaisePropertyChanged("Status"); } }
    }

    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(Namespace="http://tempuri.org/")]
    public class GuestCheckCancellationContext : EntityBase {
        /// <summary>
        /// A null DocumentId or Reason writes no attribute rather than an empty one.
        /// </summary>
        private string documentIdField;
        private string reasonField;

        [XmlAttribute()]
        public string DocumentId { get { return this.documentIdField; } set { this.documentIdField = value; this.RaisePropertyChanged("DocumentId"); } }

        [XmlAttribute()]
        public string Reason { get { return this.reasonField; } set { this.reasonField = value; this.RaisePropertyChanged("Reason"); } }
    }

    /// <summary>FileType is "Html" or "Pdf".</summary>
    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(Namespace="http://tempuri.org/")]
    public class DocumentAccessInfo : EntityBase {
        private string documentIdField;
        private string fileTypeField;

        [XmlAttribute()]
        public string DocumentId { get { return this.documentIdField; } set { this.documentIdField = value; this.RaisePropertyChanged("DocumentId"); } }

        /// <summary>
        /// FileType is sent as free text; nothing in this type restricts it to particular values.
        /// </summary>
        [XmlAttribute()]
        public string FileType { get { return this.fileTypeField; } set { this.fileTypeField = value; this.RaisePropertyChanged("FileType"); } }
    }

    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(Namespace="http://tempuri.org/")]
    public class ProductInformationRequest : EntityBase {
        /// <summary>
        /// Three string attributes, each left out of the XML when null; nothing here checks the
        /// format of the code or the phone number.
        /// </summary>
        private string productCodeField;
        private string contactNameField;
        private string contactPhoneField;

        [XmlAttribute()]
        public string ProductCode { get { return this.productCodeField; } set { this.productCodeField = value; this.RaisePropertyChanged("ProductCode"); } }

        [XmlAttribute()]
        public string ContactName { get { return this.contactNameField; } set { this.contactNameField = value; this.RaisePropertyChanged("ContactName"); } }

        [XmlAttribute()]
        public string ContactPhone { get { return this.contactPhoneField; } set { this.contactPhoneField = value; this.RaisePropertyChanged("ContactPhone"); } }
    }

    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(Namespace="http://tempuri.org/")]
    public class TokenRequest : EntityBase {
        private string usernameField;
        private string passwordField;

        [XmlAttribute()]
        public string Username { get { return this.usernameField; } set { this.usernameField = value; this.RaisePropertyChanged("Username"); } }

        [XmlAttribute()]
        public string Password { get { return this.passwordField; } set { this.passwordField = value; this.RaisePropertyChanged("Password"); } }
    }

    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(Namespace="http://tempuri.org/")]
    public class UserAccessToken : EntityBase {
        /// <summary>
        /// ExpiresAt is read back through the same dateTime handling, so its Kind follows the zone
        /// in the text: Z gives Utc, an offset gives Local after conversion, and no zone gives
        /// Unspecified.
        /// </summary>
        private string accessTokenField;
        private DateTime expiresAtField;

        [XmlAttribute()]
        public string AccessToken { get { return this.accessTokenField; } set { this.accessTokenField = value; this.RaisePropertyChanged("AccessToken"); } }

        [XmlAttribute()]
        public DateTime ExpiresAt { get { return this.expiresAtField; } set { this.expiresAtField = value; this.RaisePropertyChanged("ExpiresAt"); } }
    }

    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(Namespace="http://tempuri.org/")]
    public class UserVerificationInfo : EntityBase {
        /// <summary>
        /// Three string attributes echoed by the reply, each null when the reply omits it.
        /// </summary>
        private string usernameField;
        private string vknTcknField;
        private string titleField;

        [XmlAttribute()]
        public string Username { get { return this.usernameField; } set { this.usernameField = value; this.RaisePropertyChanged("Username"); } }

        [XmlAttribute()]
        public string VknTckn { get { return this.vknTcknField; } set { this.vknTcknField = value; this.RaisePropertyChanged("VknTckn"); } }

        [XmlAttribute()]
        public string Title { get { return this.titleField; } set { this.titleField = value; this.RaisePropertyChanged("Title"); } }
    }

    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(Namespace="http://tempuri.org/")]
    public class CustomerCreditInfo : EntityBase {
        /// <summary>
        /// TotalCredit and RemainingCredit are ints that default to 0 when the attribute is absent,
        /// so a missing value reads the same as zero credit.
        /// </summary>
        private string creditTypeField;
        private int totalCreditField;
        private int remainingCreditField;

        [XmlAttribute()]
        public string CreditType { get { return this.creditTypeField; } set { this.creditTypeField = value; this.RaisePropertyChanged("CreditType"); } }

        [XmlAttribute()]
        public int TotalCredit { get { return this.totalCreditField; } set { this.totalCreditField = value; this.RaisePropertyChanged("TotalCredit"); } }

        [XmlAttribute()]
        public int RemainingCredit { get { return this.remainingCreditField; } set { this.remainingCreditField = value; this.RaisePropertyChanged("RemainingCredit"); } }
    }

    /// <summary>Taxpayer record found for a VKN/TCKN.</summary>
    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(Namespace="http://tempuri.org/")]
    public class MerkezBilgiSorguSonuc : EntityBase {
        /// <summary>
        /// Six string attributes, one per field of the record, all null until a reply fills them;
        /// no property here is derived from another.
        /// </summary>
        private string vknTcknField;
        private string unvanField;
        private string vergiDairesiField;
        private string adresField;
        private string ilceField;
        private string ilField;

        [XmlAttribute()]
        public string VknTckn { get { return this.vknTcknField; } set { this.vknTcknField = value; this.RaisePropertyChanged("VknTckn"); } }

        [XmlAttribute()]
        public string Unvan { get { return this.unvanField; } set { this.unvanField = value; this.RaisePropertyChanged("Unvan"); } }

        [XmlAttribute()]
        public string VergiDairesi { get { return this.vergiDairesiField; } set { this.vergiDairesiField = value; this.RaisePropertyChanged("VergiDairesi"); } }

        [XmlAttribute()]
        public string Adres { get { return this.adresField; } set { this.adresField = value; this.RaisePropertyChanged("Adres"); } }

        [XmlAttribute()]
        public string Ilce { get { return this.ilceField; } set { this.ilceField = value; this.RaisePropertyChanged("Ilce"); } }

        [XmlAttribute()]
        public string Il { get { return this.ilField; } set { this.ilField = value; this.RaisePropertyChanged("Il"); } }
    }

    // Types the contract lists only as ServiceKnownType; nothing here carries data in them.
    [Serializable()] [DesignerCategory("code")] [XmlType(Namespace="http://tempuri.org/")]
    public class ServisSonuc : EntityBase { }

    [Serializable()] [DesignerCategory("code")] [XmlType(Namespace="http://tempuri.org/")]
    public class WhoAmIInfo : EntityBase { }

    /// <summary>
    /// Sits in the XMLDSig 1.1 namespace instead of tempuri and repeats the property-changed
    /// plumbing instead of inheriting EntityBase; having no properties, it never raises the event.
    /// </summary>
    [Serializable()] [DesignerCategory("code")] [XmlType(Namespace="http://www.w3.org/2009/xmldsig11#")]
    public class CharTwoFieldParamsType : INotifyPropertyChanged {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    /// The UBL unqualified data types below have no members, so any instance serializes as an empty
    /// element in the UBL namespace, and any content they hold on reading is ignored.
    /// </summary>
    [Serializable()] [DesignerCategory("code")] [XmlType(Namespace="urn:oasis:names:specification:ubl:schema:xsd:UnqualifiedDataTypes-2")]
    public class QuantityType { }

    [Serializable()] [DesignerCategory("code")] [XmlType(Namespace="urn:oasis:names:specification:ubl:schema:xsd:UnqualifiedDataTypes-2")]
    public class AmountType { }

    [Serializable()] [DesignerCategory("code")] [XmlType(Namespace="urn:oasis:names:specification:ubl:schema:xsd:UnqualifiedDataTypes-2")]
    public class BinaryObjectType { }

    [Serializable()] [DesignerCategory("code")] [XmlType(Namespace="urn:oasis:names:specification:ubl:schema:xsd:UnqualifiedDataTypes-2")]
    public class MeasureType { }

    [Serializable()] [DesignerCategory("code")] [XmlType(Namespace="urn:oasis:names:specification:ubl:schema:xsd:UnqualifiedDataTypes-2")]
    public class NumericType { }

    [Serializable()] [DesignerCategory("code")] [XmlType(Namespace="urn:oasis:names:specification:ubl:schema:xsd:UnqualifiedDataTypes-2")]
    public class TextType { }

    [Serializable()] [DesignerCategory("code")] [XmlType(Namespace="urn:oasis:names:specification:ubl:schema:xsd:UnqualifiedDataTypes-2")]
    public class CodeType { }

    [Serializable()] [DesignerCategory("code")] [XmlType(Namespace="urn:oasis:names:specification:ubl:schema:xsd:UnqualifiedDataTypes-2")]
    public class TimeType { }

    [Serializable()] [DesignerCategory("code")] [XmlType(Namespace="urn:oasis:names:specification:ubl:schema:xsd:UnqualifiedDataTypes-2")]
    public class DateType { }

    [Serializable()] [DesignerCategory("code")] [XmlType(Namespace="urn:oasis:names:specification:ubl:schema:xsd:UnqualifiedDataTypes-2")]
    public class IndicatorType { }

    /// <summary>
    /// Like the rest of this group, IdentifierType carries no value of its own, so code that reads
    /// an identifier's text gets nothing from it.
    /// </summary>
    [Serializable()] [DesignerCategory("code")] [XmlType(Namespace="urn:oasis:names:specification:ubl:schema:xsd:UnqualifiedDataTypes-2")]
    public class IdentifierType { }
}
