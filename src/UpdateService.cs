using System.Configuration;
using System.Data;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace DllUpdate
{
	/// <summary>
	/// Client of the update server's web service, as a Web Reference makes it; its URL is the
	/// UpdateServerUrl setting.
	/// </summary>
	[WebServiceBinding(Name="UpdateServiceSoap", Namespace="http://tempuri.org/")]
	public class UpdateService : SoapHttpClientProtocol
	{
		public UpdateService()
		{
			this.Url = ConfigurationSettings.AppSettings["UpdateServerUrl"];
		}

		/// <summary>
		/// The server's CODEUPDATE and SYSTEMUPDATE lists for the system, and its code tables.
		/// </summary>
		[SoapDocumentMethod("http://tempuri.org/GetUpdate", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		public DataSet GetUpdate(string SystemID)
		{
			object[] results = this.Invoke("GetUpdate", new object[] {SystemID});
			return (DataSet)results[0];
		}
	}
}
