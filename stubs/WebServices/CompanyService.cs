// Stands in for the licence/company service (ZalroNex.CompanyReference.DradarelAccountingWS,
// called by SchoolAccounting/src/AccountingEngin/SendAndRecieveManager.cs). It ALWAYS refuses:
//   GetCertificate -> "invaliduser" (GetOrgCertificate then returns null with errorTitle
//                     "user name or password is not valid");
//   SetCertUsed    -> a SOAP fault (SetOrgUseCertificate catches it and puts its text in errorTitle).
namespace WebServices
{
    class CompanyService : SoapService
    {
        public const string Refusal = "invaliduser";
        public const string SetCertUsedRefusal = "Certificate refused: this stand-in licence service grants no certificates.";

        public override string Namespace => "http://accounting-services.example/";

        public override object Call(string operation, SoapArgs args)
        {
            switch (operation)
            {
                case "GetCertificate": return Refusal;
                case "SetCertUsed": throw new SoapFault("Server", SetCertUsedRefusal);
                default: throw Unknown(operation);
            }
        }
    }
}
