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
    public class PnBFieldParamsType : CharTwoFieldParamsType {
        
        private string k1Field;
        
        private string k2Field;
        
        private string k3Field;
        
        [XmlElementAttribute(DataType="positiveInteger", Order=0)]
        public string K1 {
            get {
                return this.k1Field;
            }
            set {
                this.k1Field = value;
                this.RaisePropertyChanged("K1");
            }
        }
        
        [XmlElementAttribute(DataType="positiveInteger", Order=1)]
        public string K2 {
            get {
                return this.k2Field;
            }
            set {
                this.k2Field = value;
                this.RaisePropertyChanged("K2");
            }
        }
        
        [XmlElementAttribute(DataType="positiveInteger", Order=2)]
        public string K3 {
            get {
                return this.k3Field;
            }
            set {
                this.k3Field = value;
                this.RaisePropertyChanged("K3");
            }
        }
    }
}
