using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Lib.selvevex {
    [SerializableAttribute()]
    [GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://www.w3.org/2009/xmldsig11#")]
    public class TnBFieldParamsType : CharTwoFieldParamsType {
        
        private string kField;
        
        [XmlElementAttribute(DataType="positiveInteger", Order=0)]
        public string K {
            get {
                return this.kField;
            }
            set {
                this.kField = value;
                this.RaisePropertyChanged("K");
            }
        }
    }
}
