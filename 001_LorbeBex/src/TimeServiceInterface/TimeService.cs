/*
 * Calls the time web service's GetUTC operation over SOAP. The endpoint URL is read from a
 * settings value when the proxy is built, and the base class Invoke sends the request and returns
 * the reply's elements.
 */
namespace LorbeBex.TimeServiceInterface
{
    using System;
    using System.Web.Services;
    using System.Web.Services.Description;
    using System.Web.Services.Protocols;

    /// <summary>
    /// SOAP client proxy of the time web service, at the URL of the LorbeBex_mWebService_Service1
    /// setting.
    /// </summary>
    [WebServiceBinding(Name = "TimeServiceSoap", Namespace = TimeService.XmlNamespace)]
    public class TimeService : SoapHttpClientProtocol
    {
        public const string XmlNamespace = "http://tempuri.org/";

        public TimeService()
        {
            this.Url = Properties.Settings.Default.LorbeBex_mWebService_Service1;
        }

        /// <summary>
        /// The SOAP action and both message namespaces come from XmlNamespace, so changing it
        /// changes every request the server receives.
        /// </summary>
        [SoapDocumentMethod(XmlNamespace + "GetUTC", RequestNamespace = XmlNamespace, ResponseNamespace = XmlNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DateTime GetUTC()
        {
            object[] results = this.Invoke("GetUTC", new object[0]);
            // The wrapped reply carries one element, the time.
            return (DateTime)results[0];
        }
    }
}
