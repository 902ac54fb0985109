namespace TorroTia.Exceptions {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="TException", Namespace="http://schemas.datacontract.org/2004/07/TorroTia.Exceptions")]
    internal class TException : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string m_MessageField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string m_strTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string m_strXMLField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string m_Message {
            get {
                return this.m_MessageField;
            }
            set {
                if ((object.ReferenceEquals(this.m_MessageField, value) != true)) {
                    this.m_MessageField = value;
                    this.RaisePropertyChanged("m_Message");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string m_strType {
            get {
                return this.m_strTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.m_strTypeField, value) != true)) {
                    this.m_strTypeField = value;
                    this.RaisePropertyChanged("m_strType");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string m_strXML {
            get {
                return this.m_strXMLField;
            }
            set {
                if ((object.ReferenceEquals(this.m_strXMLField, value) != true)) {
                    this.m_strXMLField = value;
                    this.RaisePropertyChanged("m_strXML");
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
