// Stand-in for the update server's web service, which is not to be had (and no ASMX host runs
// here): answers the GetUpdate SOAP call on the loopback address with the DataSet read, with its
// schema, from <data folder>/<SystemID>.xml.
// Usage: UpdateServer.exe <port> <data folder>
using System.Data;
using System.IO;
using System.Net;
using System.Threading;
using System.Xml;

public static class UpdateServer
{
	const string Soap = "http://schemas.xmlsoap.org/soap/envelope/", Service = "http://tempuri.org/";

	static void Main(string[] args)
	{
		Start(int.Parse(args[0]), args[1]);
		Thread.Sleep(Timeout.Infinite);
	}

	public static HttpListener Start(int port, string folder)
	{
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://localhost:" + port + "/");
		listener.Start();
		new Thread(() => { while (listener.IsListening) Answer(listener.GetContext(), folder); }) { IsBackground = true }.Start();
		return listener;
	}

	static void Answer(HttpListenerContext context, string folder)
	{
		XmlDocument request = new XmlDocument();
		request.Load(context.Request.InputStream);
		DataSet ds = new DataSet();
		ds.ReadXml(Path.Combine(folder, request.GetElementsByTagName("SystemID", Service)[0].InnerText + ".xml"), XmlReadMode.ReadSchema);
		context.Response.ContentType = "text/xml; charset=utf-8";
		using (XmlWriter w = XmlWriter.Create(context.Response.OutputStream))
		{
			w.WriteStartElement("soap", "Envelope", Soap);
			w.WriteStartElement("Body", Soap);
			w.WriteStartElement("GetUpdateResponse", Service);
			w.WriteStartElement("GetUpdateResult", Service);
			ds.WriteXmlSchema(w);
			ds.WriteXml(w, XmlWriteMode.DiffGram);
			w.WriteEndDocument();
		}
		context.Response.Close();
	}
}
