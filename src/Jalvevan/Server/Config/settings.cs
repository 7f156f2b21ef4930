namespace Jalvevan.Server.Config.Generated {
    using System.Xml.Serialization;

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class settings {
        private object[] itemsField;
        
        [System.Xml.Serialization.XmlElementAttribute("client", typeof(settingsClient), Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlElementAttribute("config", typeof(settingsConfig), Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlElementAttribute("servers", typeof(settingsServers), Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlElementAttribute("traceroute", typeof(settingsTraceroute), Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlElementAttribute("packetloss", typeof(settingsPacketLoss), Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlElementAttribute("resultupload", typeof(settingsResultUpload), Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public object[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class settingsClient {
        private string ipField;
        private string latField;
        private string lonField;
        private string ispField;
        private string ispIdField;
        private string msgField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ip {
            get {
                return this.ipField;
            }
            set {
                this.ipField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string lat {
            get {
                return this.latField;
            }
            set {
                this.latField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string lon {
            get {
                return this.lonField;
            }
            set {
                this.lonField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string isp {
            get {
                return this.ispField;
            }
            set {
                this.ispField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ispId {
            get {
                return this.ispIdField;
            }
            set {
                this.ispIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string msg {
            get {
                return this.msgField;
            }
            set {
                this.msgField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class settingsConfig {
        private string latencySampleCountField;
        private string latencyAlgorithmField;
        private string selectServerlatencySampleCountField;
        private string downloadDurationField;
        private string downloadThreadCountField;
        private string downloadMaxBytesPerConnectionField;
        private string uploadDurationField;
        private string uploadThreadCountField;
        private string uploadMaxBytesPerConnectionField;
        private string useMonotonicClockField;
        private string euPrivacyRemindFrequencyField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string latencySampleCount {
            get {
                return this.latencySampleCountField;
            }
            set {
                this.latencySampleCountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string latencyAlgorithm {
            get {
                return this.latencyAlgorithmField;
            }
            set {
                this.latencyAlgorithmField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string selectServerlatencySampleCount {
            get {
                return this.selectServerlatencySampleCountField;
            }
            set {
                this.selectServerlatencySampleCountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string downloadDuration {
            get {
                return this.downloadDurationField;
            }
            set {
                this.downloadDurationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string downloadThreadCount {
            get {
                return this.downloadThreadCountField;
            }
            set {
                this.downloadThreadCountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string downloadMaxBytesPerConnection {
            get {
                return this.downloadMaxBytesPerConnectionField;
            }
            set {
                this.downloadMaxBytesPerConnectionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string uploadDuration {
            get {
                return this.uploadDurationField;
            }
            set {
                this.uploadDurationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string uploadThreadCount {
            get {
                return this.uploadThreadCountField;
            }
            set {
                this.uploadThreadCountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string uploadMaxBytesPerConnection {
            get {
                return this.uploadMaxBytesPerConnectionField;
            }
            set {
                this.uploadMaxBytesPerConnectionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string useMonotonicClock {
            get {
                return this.useMonotonicClockField;
            }
            set {
                this.useMonotonicClockField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string euPrivacyRemindFrequency {
            get {
                return this.euPrivacyRemindFrequencyField;
            }
            set {
                this.euPrivacyRemindFrequencyField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class settingsTraceroute {
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class settingsPacketLoss {
        private string enabledField;
        private string sampleCountField;
        private string delayMSField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string enabled {
            get {
                return this.enabledField;
            }
            set {
                this.enabledField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sampleCount {
            get {
                return this.sampleCountField;
            }
            set {
                this.sampleCountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string delayMS {
            get {
                return this.delayMSField;
            }
            set {
                this.delayMSField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class settingsResultUpload {
        private string endpointField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string endpoint {
            get {
                return this.endpointField;
            }
            set {
                this.endpointField = value;
            }
        }
    }
}
