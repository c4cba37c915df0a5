namespace GaldaDex.IntelliControl.Entities {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.225")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.galdadex.com")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.galdadex.com", IsNullable=false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class AutoReportDef {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int id {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string phonenumber {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int interval {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sms {
            get;
            set;
        }
        
        
        public AutoReportDef() {
            this.interval = 7;
            this.sms = "e安目前正常工作，时刻为您准备着！";
        }
        
        public AutoReportDef(int id, string name, string phonenumber, int interval, string sms) : 
                this() {
            this.id = id;
            this.name = name;
            this.phonenumber = phonenumber;
            this.interval = interval;
            if ((sms != null)) {
                this.sms = sms;
            }
        }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.225")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.galdadex.com")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.galdadex.com", IsNullable=false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class HomeAssistantDef {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int id {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string addr {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Param")]
        public System.Collections.Generic.List<Param> Params {
            get;
            set;
        }
        
        public HomeAssistantDef() : 
                this(0, null, null) {
        }
        
        public HomeAssistantDef(int id, string name, string addr) {
            this.id = id;
            this.name = name;
            this.addr = addr;
            this.Params = new System.Collections.Generic.List<Param>();
        }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.225")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.galdadex.com")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.galdadex.com", IsNullable=false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Configurations {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string remotesmsconfig {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string msgcenter {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string version {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute("alarmduration")]
        public int AlarmDuration {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlArrayAttribute("ReceiverDefList", Order=0)]
        public System.Collections.Generic.List<ReceiverDef> ReceiverDefList {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlArrayAttribute("SensorDefList", Order=1)]
        public System.Collections.Generic.List<SensorDef> SensorDefList {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlArrayAttribute("AutoReportDefList", Order=2)]
        public System.Collections.Generic.List<AutoReportDef> AutoReportDefList {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlArrayAttribute("HomeAssistantDefList", Order=3)]
        public System.Collections.Generic.List<HomeAssistantDef> HomeAssistantDefList {
            get;
            set;
        }
        
        public Configurations() {
            this.ReceiverDefList = new System.Collections.Generic.List<ReceiverDef>();
            this.SensorDefList = new System.Collections.Generic.List<SensorDef>();
            this.AutoReportDefList = new System.Collections.Generic.List<AutoReportDef>();
            this.HomeAssistantDefList = new System.Collections.Generic.List<HomeAssistantDef>();
            this.remotesmsconfig = "yes";
            this.msgcenter = string.Empty;
            this.AlarmDuration = 60;
        }
        
        public Configurations(string remotesmsconfig, string msgcenter, string version, System.Collections.Generic.List<ReceiverDef> receiverDefList, System.Collections.Generic.List<SensorDef> sensorDefList, System.Collections.Generic.List<AutoReportDef> autoReportDefList) {
            this.remotesmsconfig = remotesmsconfig;
            this.msgcenter = msgcenter;
            this.version = version;
            this.AlarmDuration = 60;
            this.ReceiverDefList = receiverDefList;
            this.SensorDefList = sensorDefList;
            this.AutoReportDefList = autoReportDefList;
            this.HomeAssistantDefList = new System.Collections.Generic.List<HomeAssistantDef>();
        }
        
        public Configurations(string remotesmsconfig, string msgcenter, string version, System.Collections.Generic.List<ReceiverDef> receiverDefList, System.Collections.Generic.List<SensorDef> sensorDefList, System.Collections.Generic.List<AutoReportDef> autoReportDefList, System.Collections.Generic.List<HomeAssistantDef> homeAssistantDefList) {
            this.remotesmsconfig = remotesmsconfig;
            this.msgcenter = msgcenter;
            this.version = version;
            this.AlarmDuration = 60;
            this.ReceiverDefList = receiverDefList;
            this.SensorDefList = sensorDefList;
            this.AutoReportDefList = autoReportDefList;
            this.HomeAssistantDefList = homeAssistantDefList;
        }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.225")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.galdadex.com")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.galdadex.com", IsNullable=false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Param {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string value {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ReceiverDef", Order=0)]
        public System.Collections.Generic.List<ReceiverDef> ReceiverDefList {
            get;
            set;
        }
        
        public Param() {
            this.ReceiverDefList = new System.Collections.Generic.List<ReceiverDef>();
        }
        
        public Param(string value, string name, System.Collections.Generic.List<ReceiverDef> recevList) {
            this.value = value;
            this.name = name;
            this.ReceiverDefList = recevList;
        }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.225")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.galdadex.com")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.galdadex.com", IsNullable=false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ReceiverDef {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int id {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string phonenumber {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int sendcount {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sms {
            get;
            set;
        }
        
        public ReceiverDef() {
            this.sendcount = 1;
            this.sms = "本人出现紧急状况，请速速赶来！";
        }
        
        public ReceiverDef(int id, string name, string phonenumber, int sendCount, string sms) : 
                this() {
            this.id = id;
            this.name = name;
            this.phonenumber = phonenumber;
            this.sendcount = sendCount;
            if ((sms != null)) {
                this.sms = sms;
            }
        }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.225")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.galdadex.com")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.galdadex.com", IsNullable=false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SensorDef {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int id {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string addr {
            get;
            set;
        }
    }
}
