using UnityEngine;
using System;

namespace System {
	internal class SerializableAttribute : Attribute {
		public SerializableAttribute () {}
	}
}

namespace System.ComponentModel {
	internal class DesignerCategoryAttribute : System.Attribute {
		public DesignerCategoryAttribute (string s) { }
	}
}

namespace Jalvevan.Server.Config.Generated {
	using System.Xml.Serialization;

	[System.SerializableAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[XmlTypeAttribute(AnonymousType = true)]
    public class settingsServers  {
        private settingsServersServer[] serverField;

        [System.Xml.Serialization.XmlElementAttribute("server", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public settingsServersServer[] server {
            get {
                return this.serverField;
            }
            set {
                this.serverField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    public class settingsServersServer {
        private string urlField;
        private string latField;
        private string lonField;
        private string nameField;
        private string sponsorField;
        private string idField;
        private string sponsor_adjField;
        private string hostField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string url {
            get {
                return this.urlField;
            }
            set {
                this.urlField = value;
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
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sponsor {
            get {
                return this.sponsorField;
            }
            set {
                this.sponsorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sponsor_adj {
            get {
                return this.sponsor_adjField;
            }
            set {
                this.sponsor_adjField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string host {
            get {
                return this.hostField;
            }
            set {
                this.hostField = value;
            }
        }
    }
}
