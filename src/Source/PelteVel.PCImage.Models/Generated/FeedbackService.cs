namespace PelteVel.PCImage.Models.PCImageServices {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="FeedbackDevice", Namespace="http://schemas.datacontract.org/2004/07/PelteVel.PCImage.Services.DataContract.F" +
        "eedback")]
    public partial class FeedbackDevice : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string WindowProductIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SerialNumberField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TimeZoneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LanguageField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string KeyboardField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CountryField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string OsVersionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string OsEditionField;
        
        private string ClientAppVersionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CpuArchitectureField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string VideoMakeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MacAddressField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IpAddressField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string OsArchitectureField;
        
        private int ClientAppRunCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<short> CpuCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<short> CpuCoresPerProcessorField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> CpuClockSpeedMhzField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<long> RamTotalBytesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<long> HardDiskTotalBytesField;
        
        private string DeviceGUIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ClientEULAVersionField;
        
        private System.ComponentModel.PropertyChangedEventHandler propertyChanged;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string WindowProductId {
            get {
                return this.WindowProductIdField;
            }
            set {
                if ((object.ReferenceEquals(this.WindowProductIdField, value) != true)) {
                    this.WindowProductIdField = value;
                    this.RaisePropertyChanged("WindowProductId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public string SerialNumber {
            get {
                return this.SerialNumberField;
            }
            set {
                if ((object.ReferenceEquals(this.SerialNumberField, value) != true)) {
                    this.SerialNumberField = value;
                    this.RaisePropertyChanged("SerialNumber");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public string TimeZone {
            get {
                return this.TimeZoneField;
            }
            set {
                if ((object.ReferenceEquals(this.TimeZoneField, value) != true)) {
                    this.TimeZoneField = value;
                    this.RaisePropertyChanged("TimeZone");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public string Language {
            get {
                return this.LanguageField;
            }
            set {
                if ((object.ReferenceEquals(this.LanguageField, value) != true)) {
                    this.LanguageField = value;
                    this.RaisePropertyChanged("Language");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public string Keyboard {
            get {
                return this.KeyboardField;
            }
            set {
                if ((object.ReferenceEquals(this.KeyboardField, value) != true)) {
                    this.KeyboardField = value;
                    this.RaisePropertyChanged("Keyboard");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public string Country {
            get {
                return this.CountryField;
            }
            set {
                if ((object.ReferenceEquals(this.CountryField, value) != true)) {
                    this.CountryField = value;
                    this.RaisePropertyChanged("Country");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=6)]
        public string OsVersion {
            get {
                return this.OsVersionField;
            }
            set {
                if ((object.ReferenceEquals(this.OsVersionField, value) != true)) {
                    this.OsVersionField = value;
                    this.RaisePropertyChanged("OsVersion");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=7)]
        public string OsEdition {
            get {
                return this.OsEditionField;
            }
            set {
                if ((object.ReferenceEquals(this.OsEditionField, value) != true)) {
                    this.OsEditionField = value;
                    this.RaisePropertyChanged("OsEdition");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=8)]
        public string ClientAppVersion {
            get {
                return this.ClientAppVersionField;
            }
            set {
                if ((object.ReferenceEquals(this.ClientAppVersionField, value) != true)) {
                    this.ClientAppVersionField = value;
                    this.RaisePropertyChanged("ClientAppVersion");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=9)]
        public string CpuArchitecture {
            get {
                return this.CpuArchitectureField;
            }
            set {
                if ((object.ReferenceEquals(this.CpuArchitectureField, value) != true)) {
                    this.CpuArchitectureField = value;
                    this.RaisePropertyChanged("CpuArchitecture");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=10)]
        public string VideoMake {
            get {
                return this.VideoMakeField;
            }
            set {
                if ((object.ReferenceEquals(this.VideoMakeField, value) != true)) {
                    this.VideoMakeField = value;
                    this.RaisePropertyChanged("VideoMake");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=11)]
        public string MacAddress {
            get {
                return this.MacAddressField;
            }
            set {
                if ((object.ReferenceEquals(this.MacAddressField, value) != true)) {
                    this.MacAddressField = value;
                    this.RaisePropertyChanged("MacAddress");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=12)]
        public string IpAddress {
            get {
                return this.IpAddressField;
            }
            set {
                if ((object.ReferenceEquals(this.IpAddressField, value) != true)) {
                    this.IpAddressField = value;
                    this.RaisePropertyChanged("IpAddress");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=13)]
        public string OsArchitecture {
            get {
                return this.OsArchitectureField;
            }
            set {
                if ((object.ReferenceEquals(this.OsArchitectureField, value) != true)) {
                    this.OsArchitectureField = value;
                    this.RaisePropertyChanged("OsArchitecture");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=14)]
        public int ClientAppRunCount {
            get {
                return this.ClientAppRunCountField;
            }
            set {
                if ((this.ClientAppRunCountField.Equals(value) != true)) {
                    this.ClientAppRunCountField = value;
                    this.RaisePropertyChanged("ClientAppRunCount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=15)]
        public System.Nullable<short> CpuCount {
            get {
                return this.CpuCountField;
            }
            set {
                if ((this.CpuCountField.Equals(value) != true)) {
                    this.CpuCountField = value;
                    this.RaisePropertyChanged("CpuCount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=16)]
        public System.Nullable<short> CpuCoresPerProcessor {
            get {
                return this.CpuCoresPerProcessorField;
            }
            set {
                if ((this.CpuCoresPerProcessorField.Equals(value) != true)) {
                    this.CpuCoresPerProcessorField = value;
                    this.RaisePropertyChanged("CpuCoresPerProcessor");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=17)]
        public System.Nullable<int> CpuClockSpeedMhz {
            get {
                return this.CpuClockSpeedMhzField;
            }
            set {
                if ((this.CpuClockSpeedMhzField.Equals(value) != true)) {
                    this.CpuClockSpeedMhzField = value;
                    this.RaisePropertyChanged("CpuClockSpeedMhz");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=18)]
        public System.Nullable<long> RamTotalBytes {
            get {
                return this.RamTotalBytesField;
            }
            set {
                if ((this.RamTotalBytesField.Equals(value) != true)) {
                    this.RamTotalBytesField = value;
                    this.RaisePropertyChanged("RamTotalBytes");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=19)]
        public System.Nullable<long> HardDiskTotalBytes {
            get {
                return this.HardDiskTotalBytesField;
            }
            set {
                if ((this.HardDiskTotalBytesField.Equals(value) != true)) {
                    this.HardDiskTotalBytesField = value;
                    this.RaisePropertyChanged("HardDiskTotalBytes");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=20)]
        public string DeviceGUID {
            get {
                return this.DeviceGUIDField;
            }
            set {
                if ((object.ReferenceEquals(this.DeviceGUIDField, value) != true)) {
                    this.DeviceGUIDField = value;
                    this.RaisePropertyChanged("DeviceGUID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=21)]
        public string ClientEULAVersion {
            get {
                return this.ClientEULAVersionField;
            }
            set {
                if ((object.ReferenceEquals(this.ClientEULAVersionField, value) != true)) {
                    this.ClientEULAVersionField = value;
                    this.RaisePropertyChanged("ClientEULAVersion");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.propertyChanged = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(this.propertyChanged, value)));
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.propertyChanged = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(this.propertyChanged, value)));
            }
        }
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.propertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="FeedbackApplication", Namespace="http://schemas.datacontract.org/2004/07/PelteVel.PCImage.Services.DataContract.F" +
        "eedback")]
    public partial class FeedbackApplication : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string FeedbackOfferingIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string VersionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> UsageFrequencyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> InstallationDateUtcField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> InstallationTimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<long> OccupiedDiskSpaceField;
        
        private System.ComponentModel.PropertyChangedEventHandler propertyChanged;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string FeedbackOfferingId {
            get {
                return this.FeedbackOfferingIdField;
            }
            set {
                if ((object.ReferenceEquals(this.FeedbackOfferingIdField, value) != true)) {
                    this.FeedbackOfferingIdField = value;
                    this.RaisePropertyChanged("FeedbackOfferingId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Version {
            get {
                return this.VersionField;
            }
            set {
                if ((object.ReferenceEquals(this.VersionField, value) != true)) {
                    this.VersionField = value;
                    this.RaisePropertyChanged("Version");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public System.Nullable<int> UsageFrequency {
            get {
                return this.UsageFrequencyField;
            }
            set {
                if ((this.UsageFrequencyField.Equals(value) != true)) {
                    this.UsageFrequencyField = value;
                    this.RaisePropertyChanged("UsageFrequency");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public System.Nullable<System.DateTime> InstallationDateUtc {
            get {
                return this.InstallationDateUtcField;
            }
            set {
                if ((this.InstallationDateUtcField.Equals(value) != true)) {
                    this.InstallationDateUtcField = value;
                    this.RaisePropertyChanged("InstallationDateUtc");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public System.Nullable<int> InstallationTime {
            get {
                return this.InstallationTimeField;
            }
            set {
                if ((this.InstallationTimeField.Equals(value) != true)) {
                    this.InstallationTimeField = value;
                    this.RaisePropertyChanged("InstallationTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public System.Nullable<long> OccupiedDiskSpace {
            get {
                return this.OccupiedDiskSpaceField;
            }
            set {
                if ((this.OccupiedDiskSpaceField.Equals(value) != true)) {
                    this.OccupiedDiskSpaceField = value;
                    this.RaisePropertyChanged("OccupiedDiskSpace");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.propertyChanged = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(this.propertyChanged, value)));
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.propertyChanged = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(this.propertyChanged, value)));
            }
        }
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.propertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="FeedbackFavorite", Namespace="http://schemas.datacontract.org/2004/07/PelteVel.PCImage.Services.DataContract.F" +
        "eedback")]
    public partial class FeedbackFavorite : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UriField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> OfferingIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> InstallationDateUtcField;
        
        private System.ComponentModel.PropertyChangedEventHandler propertyChanged;
        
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
        public string Uri {
            get {
                return this.UriField;
            }
            set {
                if ((object.ReferenceEquals(this.UriField, value) != true)) {
                    this.UriField = value;
                    this.RaisePropertyChanged("Uri");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public System.Nullable<int> OfferingId {
            get {
                return this.OfferingIdField;
            }
            set {
                if ((this.OfferingIdField.Equals(value) != true)) {
                    this.OfferingIdField = value;
                    this.RaisePropertyChanged("OfferingId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public System.Nullable<System.DateTime> InstallationDateUtc {
            get {
                return this.InstallationDateUtcField;
            }
            set {
                if ((this.InstallationDateUtcField.Equals(value) != true)) {
                    this.InstallationDateUtcField = value;
                    this.RaisePropertyChanged("InstallationDateUtc");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.propertyChanged = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(this.propertyChanged, value)));
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.propertyChanged = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(this.propertyChanged, value)));
            }
        }
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.propertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="FeedbackDesktopShortcut", Namespace="http://schemas.datacontract.org/2004/07/PelteVel.PCImage.Services.DataContract" +
        ".Feedback")]
    public partial class FeedbackDesktopShortcut : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DesktopShortcutNameField;
        
        private string OfferingIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> InstallationDateUtcField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> InstallationTimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<long> OccupiedDiskSpaceField;
        
        private System.ComponentModel.PropertyChangedEventHandler propertyChanged;
        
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
        public string DesktopShortcutName {
            get {
                return this.DesktopShortcutNameField;
            }
            set {
                if ((object.ReferenceEquals(this.DesktopShortcutNameField, value) != true)) {
                    this.DesktopShortcutNameField = value;
                    this.RaisePropertyChanged("DesktopShortcutName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string OfferingId {
            get {
                return this.OfferingIdField;
            }
            set {
                if ((object.ReferenceEquals(this.OfferingIdField, value) != true)) {
                    this.OfferingIdField = value;
                    this.RaisePropertyChanged("OfferingId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public System.Nullable<System.DateTime> InstallationDateUtc {
            get {
                return this.InstallationDateUtcField;
            }
            set {
                if ((this.InstallationDateUtcField.Equals(value) != true)) {
                    this.InstallationDateUtcField = value;
                    this.RaisePropertyChanged("InstallationDateUtc");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public System.Nullable<int> InstallationTime {
            get {
                return this.InstallationTimeField;
            }
            set {
                if ((this.InstallationTimeField.Equals(value) != true)) {
                    this.InstallationTimeField = value;
                    this.RaisePropertyChanged("InstallationTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public System.Nullable<long> OccupiedDiskSpace {
            get {
                return this.OccupiedDiskSpaceField;
            }
            set {
                if ((this.OccupiedDiskSpaceField.Equals(value) != true)) {
                    this.OccupiedDiskSpaceField = value;
                    this.RaisePropertyChanged("OccupiedDiskSpace");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.propertyChanged = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(this.propertyChanged, value)));
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.propertyChanged = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(this.propertyChanged, value)));
            }
        }
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.propertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="FeedbackError", Namespace="http://schemas.datacontract.org/2004/07/PelteVel.PCImage.Services.DataContract.F" +
        "eedback")]
    public partial class FeedbackError : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MessageField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DescriptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<short> SourceTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> DateOccurredUtcField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string OfferingIDField;
        
        private System.ComponentModel.PropertyChangedEventHandler propertyChanged;
        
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
        public string Code {
            get {
                return this.CodeField;
            }
            set {
                if ((object.ReferenceEquals(this.CodeField, value) != true)) {
                    this.CodeField = value;
                    this.RaisePropertyChanged("Code");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Message {
            get {
                return this.MessageField;
            }
            set {
                if ((object.ReferenceEquals(this.MessageField, value) != true)) {
                    this.MessageField = value;
                    this.RaisePropertyChanged("Message");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public string Description {
            get {
                return this.DescriptionField;
            }
            set {
                if ((object.ReferenceEquals(this.DescriptionField, value) != true)) {
                    this.DescriptionField = value;
                    this.RaisePropertyChanged("Description");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public System.Nullable<short> SourceType {
            get {
                return this.SourceTypeField;
            }
            set {
                if ((this.SourceTypeField.Equals(value) != true)) {
                    this.SourceTypeField = value;
                    this.RaisePropertyChanged("SourceType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public System.Nullable<System.DateTime> DateOccurredUtc {
            get {
                return this.DateOccurredUtcField;
            }
            set {
                if ((this.DateOccurredUtcField.Equals(value) != true)) {
                    this.DateOccurredUtcField = value;
                    this.RaisePropertyChanged("DateOccurredUtc");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public string OfferingID {
            get {
                return this.OfferingIDField;
            }
            set {
                if ((object.ReferenceEquals(this.OfferingIDField, value) != true)) {
                    this.OfferingIDField = value;
                    this.RaisePropertyChanged("OfferingID");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.propertyChanged = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(this.propertyChanged, value)));
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.propertyChanged = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(this.propertyChanged, value)));
            }
        }
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.propertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
