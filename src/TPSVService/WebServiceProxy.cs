/*
 * Calls a SOAP service without generated proxy classes. The constructor downloads and parses the
 * WSDL once. Each ExecuteQuery call then looks up the named operation in that WSDL to find its
 * SOAPAction, its request element, the element's namespace and its parameter names, then builds an
 * envelope, posts it and reads back the result element. The parsed WSDL and the namespace manager
 * are shared state set by the constructor, so construction must succeed before any call is made.
 * Only the first binding that has a soap:binding child is used.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

namespace TPSVService
{
    /// <summary>
    /// 动态调用 WebService：读取 url?WSDL 得到方法的参数名、命名空间和 SOAPAction，
    /// 以 SOAP 1.1（document/literal）发送请求，返回 &lt;方法名Result&gt; 的文本
    /// </summary>
    public class WebServiceProxy
    {
        private const string WsdlNamespace = "http://schemas.xmlsoap.org/wsdl/";
        private const string SoapBindingNamespace = "http://schemas.xmlsoap.org/wsdl/soap/";
        private const string SchemaNamespace = "http://www.w3.org/2001/XMLSchema";
        private const string EnvelopeNamespace = "http://schemas.xmlsoap.org/soap/envelope/";

        private string url;
        private XmlDocument wsdl;
        private XmlNamespaceManager ns;

        /// <summary>
        /// 取得 WebService 的 WSDL
        /// </summary>
        /// <param name="url">WebService 地址（不带 ?WSDL）</param>
        /// <param name="className">代理类名称（按 WSDL 直接调用，不生成类）</param>
        public WebServiceProxy(string url, string className)
        {
            this.url = url;
            wsdl = new XmlDocument();
            // With XmlResolver set to null, loading the WSDL does not resolve external entities or
            // DTDs.
            wsdl.XmlResolver = null;
            using (WebClient client = new WebClient())
            {
                client.Encoding = Encoding.UTF8;
                // The WSDL is fetched synchronously here, so a network failure or an XML parse
                // failure surfaces as an exception from the constructor.
                wsdl.LoadXml(client.DownloadString(url + "?WSDL"));
            }
            // The prefixes wsdl, soap and s registered here are the ones every XPath in
            // ExecuteQuery uses. The prefixes inside the downloaded document itself do not matter.
            ns = new XmlNamespaceManager(wsdl.NameTable);
            ns.AddNamespace("wsdl", WsdlNamespace);
            ns.AddNamespace("soap", SoapBindingNamespace);
            ns.AddNamespace("s", SchemaNamespace);
        }

        /// <summary>
        /// 调用 WebService 方法
        /// </summary>
        /// <param name="methodName">方法名</param>
        /// <param name="args">参数值，按 WSDL 中参数的顺序</param>
        /// <returns>方法返回值的文本；方法无返回值时为 null</returns>
        public object ExecuteQuery(string methodName, string[] args)
        {
            //SOAP 1.1 绑定及其端口类型中的方法
            XmlElement binding = (XmlElement)wsdl.SelectSingleNode("/wsdl:definitions/wsdl:binding[soap:binding]", ns);
            // methodName is placed directly into the XPath. If the binding has no operation with
            // that name, SelectSingleNode returns null and the GetAttribute call throws
            // NullReferenceException.
            string soapAction = ((XmlElement)binding.SelectSingleNode("wsdl:operation[@name='" + methodName + "']/soap:operation", ns)).GetAttribute("soapAction");
            // The binding's type is a qualified name such as tns:ServiceSoap. LocalName strips the
            // prefix so that it matches the portType's name attribute.
            string portType = LocalName(binding.GetAttribute("type"));
            XmlElement input = (XmlElement)wsdl.SelectSingleNode("/wsdl:definitions/wsdl:portType[@name='" + portType + "']/wsdl:operation[@name='" + methodName + "']/wsdl:input", ns);
            // Only the first wsdl:part of the input message is read, which fits document/literal,
            // where that part names the request element.
            XmlElement part = (XmlElement)wsdl.SelectSingleNode("/wsdl:definitions/wsdl:message[@name='" + LocalName(input.GetAttribute("message")) + "']/wsdl:part", ns);
            //请求元素及其参数名
            string elementName = LocalName(part.GetAttribute("element"));
            XmlElement element = (XmlElement)wsdl.SelectSingleNode("/wsdl:definitions/wsdl:types/s:schema/s:element[@name='" + elementName + "']", ns);
            // The namespace is taken from the targetNamespace of the enclosing s:schema. It is
            // reused both when writing the request elements and when finding the result.
            string targetNamespace = ((XmlElement)element.ParentNode).GetAttribute("targetNamespace");
            // Parameter order is the order of the s:element entries in the sequence, which is why
            // args must follow the WSDL order. If args is shorter than this list,
            // IndexOutOfRangeException is thrown; extra args are ignored.
            XmlNodeList parameters = element.SelectNodes("s:complexType/s:sequence/s:element", ns);

            MemoryStream envelope = new MemoryStream();
            XmlWriterSettings settings = new XmlWriterSettings();
            // UTF8Encoding(false) leaves out the byte-order mark, so the body starts directly with
            // the XML declaration, matching the charset given in the Content-Type.
            settings.Encoding = new UTF8Encoding(false);
            using (XmlWriter writer = XmlWriter.Create(envelope, settings))
            {
                writer.WriteStartElement("soap", "Envelope", EnvelopeNamespace);
                writer.WriteStartElement("soap", "Body", EnvelopeNamespace);
                // The parameter elements are written in the same namespace as the request element.
                writer.WriteStartElement(elementName, targetNamespace);
                for (int i = 0; i < parameters.Count; i++)
                {
                    writer.WriteElementString(((XmlElement)parameters[i]).GetAttribute("name"), targetNamespace, args[i]);
                }
                writer.WriteEndElement();
                writer.WriteEndElement();
                // Disposing the writer at the end of this block flushes everything into envelope,
                // so the ToArray call below must come after it.
                writer.WriteEndElement();
            }

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = "text/xml; charset=utf-8";
            // SOAP 1.1 expects the SOAPAction header value in quotation marks, hence the added
            // quotes.
            request.Headers.Add("SOAPAction", "\"" + soapAction + "\"");
            byte[] body = envelope.ToArray();
            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(body, 0, body.Length);
            }

            XmlDocument reply = new XmlDocument();
            reply.XmlResolver = null;
            // GetResponse throws WebException for HTTP error statuses, so a fault body can only be
            // reached through ex.Response.
            try
            {
                using (WebResponse response = request.GetResponse())
                {
                    reply.Load(response.GetResponseStream());
                }
            }
            catch (WebException ex)
            {
                //服务端返回 SOAP Fault 时以 faultstring 作为异常信息
                if (ex.Response == null || !ex.Response.ContentType.StartsWith("text/xml"))
                {
                    // Failures that have no response, or whose response is not XML, are rethrown
                    // unchanged with their original stack trace.
                    throw;
                }
                using (WebResponse response = ex.Response)
                {
                    reply.Load(response.GetResponseStream());
                }
                // faultstring is searched for anywhere in the reply, without a namespace. If it is
                // absent, SelectSingleNode returns null and reading InnerText throws
                // NullReferenceException.
                throw new Exception(reply.SelectSingleNode("//faultstring").InnerText, ex);
            }
            // The result is found by name in the request namespace. For a method Add, the text of
            // the first AddResult element is returned, wherever it sits in the body.
            XmlNodeList result = reply.GetElementsByTagName(methodName + "Result", targetNamespace);
            if (result.Count == 0)
            {
                return null;
            }
            return result[0].InnerText;
        }

        /// <summary>
        /// 去掉前缀的名称（tns:X -> X）
        /// </summary>
        private static string LocalName(string qualifiedName)
        {
            // With no colon, IndexOf returns -1 and Substring(0) returns the name unchanged. For
            // "tns:X", the colon is at index 3, so the call returns "X".
            return qualifiedName.Substring(qualifiedName.IndexOf(':') + 1);
        }
    }
}
