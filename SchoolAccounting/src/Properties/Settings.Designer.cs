namespace ZalroNex.Properties {

    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {

        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int currentFiscalYearId {
            get {
                return ((int)(this["currentFiscalYearId"]));
            }
            set {
                this["currentFiscalYearId"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public long currentOrgId {
            get {
                return ((long)(this["currentOrgId"]));
            }
            set {
                this["currentOrgId"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string currentOrgTitle {
            get {
                return ((string)(this["currentOrgTitle"]));
            }
            set {
                this["currentOrgTitle"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string currentFiscalYearTitle {
            get {
                return ((string)(this["currentFiscalYearTitle"]));
            }
            set {
                this["currentFiscalYearTitle"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int DocsCounter {
            get {
                return ((int)(this["DocsCounter"]));
            }
            set {
                this["DocsCounter"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string MenuShortcuts {
            get {
                return ((string)(this["MenuShortcuts"]));
            }
            set {
                this["MenuShortcuts"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool hasError {
            get {
                return ((bool)(this["hasError"]));
            }
            set {
                this["hasError"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool DetectChequeError {
            get {
                return ((bool)(this["DetectChequeError"]));
            }
            set {
                this["DetectChequeError"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ChequeNeedSession {
            get {
                return ((bool)(this["ChequeNeedSession"]));
            }
            set {
                this["ChequeNeedSession"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("30")]
        public int GeneralBookMaxRow {
            get {
                return ((int)(this["GeneralBookMaxRow"]));
            }
            set {
                this["GeneralBookMaxRow"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("30")]
        public int DailyBookMaxRow {
            get {
                return ((int)(this["DailyBookMaxRow"]));
            }
            set {
                this["DailyBookMaxRow"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int TajmiMahianeAsnadDate {
            get {
                return ((int)(this["TajmiMahianeAsnadDate"]));
            }
            set {
                this["TajmiMahianeAsnadDate"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("سند تجمیعی mm")]
        public string TajmiMahianeAsnadTitle {
            get {
                return ((string)(this["TajmiMahianeAsnadTitle"]));
            }
            set {
                this["TajmiMahianeAsnadTitle"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Black")]
        public System.Drawing.Color ButtonForeColor {
            get {
                return ((System.Drawing.Color)(this["ButtonForeColor"]));
            }
            set {
                this["ButtonForeColor"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Control")]
        public System.Drawing.Color ButtonBackColor {
            get {
                return ((System.Drawing.Color)(this["ButtonBackColor"]));
            }
            set {
                this["ButtonBackColor"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Control")]
        public System.Drawing.Color FormBackColor {
            get {
                return ((System.Drawing.Color)(this["FormBackColor"]));
            }
            set {
                this["FormBackColor"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Black")]
        public System.Drawing.Color ForeColor {
            get {
                return ((System.Drawing.Color)(this["ForeColor"]));
            }
            set {
                this["ForeColor"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("7")]
        public int ShahrieGhestRemainDayesToWarning {
            get {
                return ((int)(this["ShahrieGhestRemainDayesToWarning"]));
            }
            set {
                this["ShahrieGhestRemainDayesToWarning"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("7")]
        public int ChequeRemainDayesToWarning {
            get {
                return ((int)(this["ChequeRemainDayesToWarning"]));
            }
            set {
                this["ChequeRemainDayesToWarning"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Print2FishInPage {
            get {
                return ((bool)(this["Print2FishInPage"]));
            }
            set {
                this["Print2FishInPage"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        public int FishRowCount {
            get {
                return ((int)(this["FishRowCount"]));
            }
            set {
                this["FishRowCount"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("9")]
        public double MaliatBasePercent {
            get {
                return ((double)(this["MaliatBasePercent"]));
            }
            set {
                this["MaliatBasePercent"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string stateName {
            get {
                return ((string)(this["stateName"]));
            }
            set {
                this["stateName"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string regionName {
            get {
                return ((string)(this["regionName"]));
            }
            set {
                this["regionName"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:8765/")]
        public string PortalURL {
            get {
                return ((string)(this["PortalURL"]));
            }
            set {
                this["PortalURL"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:8765/service/Accounting.asmx")]
        public string PortalWebService {
            get {
                return ((string)(this["PortalWebService"]));
            }
            set {
                this["PortalWebService"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:8765/WebServices/SystemUpdaterWebService.asmx")]
        public string UpdaterWebService {
            get {
                return ((string)(this["UpdaterWebService"]));
            }
            set {
                this["UpdaterWebService"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:8765/WebServices/DradarelAccountingWS.asmx")]
        public string CompanyWebService {
            get {
                return ((string)(this["CompanyWebService"]));
            }
            set {
                this["CompanyWebService"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:8765/service/Accounting.asmx")]
        public string ZalroNex_PortalReference_Accounting {
            get {
                return ((string)(this["ZalroNex_PortalReference_Accounting"]));
            }
            set {
                this["ZalroNex_PortalReference_Accounting"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:8765/WebServices/PortalSendRecievWebService.asmx")]
        public string ZalroNex_PortalSendRecievService_PortalSendRecievWebService {
            get {
                return ((string)(this["ZalroNex_PortalSendRecievService_PortalSendRecievWebService"]));
            }
            set {
                this["ZalroNex_PortalSendRecievService_PortalSendRecievWebService"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool CheckInternetConnection {
            get {
                return ((bool)(this["CheckInternetConnection"]));
            }
            set {
                this["CheckInternetConnection"] = value;
            }
        }
    }
}
