// Stand-in for EP-Online, which cannot be had here: an HTTP server on 127.0.0.1 with the token
// page (behind a plain stand-in for the eHerkenning sign-in), the registration endpoints, the PDF
// endpoint and the attachment endpoint that the program calls. Each reply is built from what is
// posted; the state is kept in memory.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml;
using Newtonsoft.Json;

namespace EpOnline
{
    public sealed class EpOnlineServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly ConcurrentDictionary<string, bool> _tokens = new ConcurrentDictionary<string, bool>();
        private readonly ConcurrentDictionary<string, string> _registrations = new ConcurrentDictionary<string, string>();
        private readonly ConcurrentDictionary<string, byte[]> _pdfs = new ConcurrentDictionary<string, byte[]>();
        private int _lastNumber = 100000;

        public EpOnlineServer(int port)
        {
            HostUrl = $"http://127.0.0.1:{port}";
            _listener.Prefixes.Add(HostUrl + "/");
            _listener.Start();
            _listener.BeginGetContext(OnContext, null);
        }

        public string HostUrl { get; }

        /// <summary>
        /// The attachments received, by registratienummer.
        /// </summary>
        public ConcurrentDictionary<string, byte[]> Attachments { get; } = new ConcurrentDictionary<string, byte[]>();

        public void Dispose()
        {
            _listener.Close();
        }

        private void OnContext(IAsyncResult result)
        {
            HttpListenerContext context;
            try
            {
                context = _listener.EndGetContext(result);
                _listener.BeginGetContext(OnContext, null);
            }
            catch (Exception exception) when (exception is ObjectDisposedException || exception is HttpListenerException)
            {
                return;
            }

            var request = context.Request;
            var response = context.Response;
            try
            {
                Console.WriteLine($"{request.HttpMethod} {request.Url.PathAndQuery}");
                Handle(request, response, request.Url.AbsolutePath.Trim('/').Split('/'));
            }
            catch (Exception exception)
            {
                Reply(response, HttpStatusCode.InternalServerError, new { message = exception.Message });
            }
        }

        private void Handle(HttpListenerRequest request, HttpListenerResponse response, string[] path)
        {
            switch (path[0])
            {
                case "token" when path.Length == 1:
                    // The token page sends the browser to the sign-in stand-in.
                    Redirect(response, HostUrl + "/signin?return=/token/callback");
                    return;
                case "signin":
                    // Plain stand-in for the eHerkenning sign-in: it asks nothing and returns to
                    // the host with a code.
                    Redirect(response, HostUrl + request.QueryString["return"] + "?code=" + Guid.NewGuid().ToString("N"));
                    return;
                case "token" when path[1] == "callback" && !string.IsNullOrEmpty(request.QueryString["code"]):
                    var token = Guid.NewGuid().ToString("N") + Guid.NewGuid().ToString("N");
                    _tokens[token] = true;
                    var json = JsonConvert.SerializeObject(new { access_token = token, token_type = "Bearer" });
                    Write(response, HttpStatusCode.OK, "text/html", Encoding.UTF8.GetBytes($"<html><body><pre>{WebUtility.HtmlEncode(json)}</pre></body></html>"));
                    return;
                case "api" when !_tokens.ContainsKey((request.Headers["Authorization"] ?? string.Empty).Replace("Bearer ", string.Empty)):
                    Reply(response, HttpStatusCode.Unauthorized, new { message = "Niet aangemeld: een geldig token is vereist." });
                    return;
                case "api" when path.Length == 3 && path[1] == "energylabel" && request.HttpMethod == "POST":
                    Register(request, response, path[2], false);
                    return;
                case "api" when path.Length == 3 && path[1] == "tailoredadvice" && path[2] == "register" && request.HttpMethod == "POST":
                    Register(request, response, path[2], true);
                    return;
                case "api" when path.Length == 3 && path[1] == "pdf" && _pdfs.TryGetValue(path[2], out var pdf):
                    Write(response, HttpStatusCode.OK, "application/pdf", pdf);
                    return;
                case "api" when path.Length == 4 && path[1] == "tailoredadvice" && path[3] == "attachment" && request.HttpMethod == "POST":
                    if (!_registrations.Values.Contains(path[2]))
                    {
                        break;
                    }

                    var attachment = new MemoryStream();
                    request.InputStream.CopyTo(attachment);
                    Attachments[path[2]] = attachment.ToArray();
                    Console.WriteLine($"Attachment stored for {path[2]}: {attachment.Length} bytes");
                    Reply(response, HttpStatusCode.OK, new { registratienummer = path[2], bijlageGrootte = attachment.Length });
                    return;
            }

            Reply(response, HttpStatusCode.NotFound, new { message = "Niet gevonden: " + request.Url.AbsolutePath });
        }

        private void Register(HttpListenerRequest request, HttpListenerResponse response, string action, bool tailoredAdvice)
        {
            var document = new XmlDocument();
            try
            {
                using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                {
                    document.Load(reader);
                }
            }
            catch (XmlException exception)
            {
                Reply(response, HttpStatusCode.BadRequest, new { message = "Het bestand is geen geldige XML: " + exception.Message });
                return;
            }

            var objectNode = document.SelectSingleNode(tailoredAdvice ? "//TAObject" : "//MainBuilding");
            if (objectNode == null)
            {
                Reply(response, HttpStatusCode.BadRequest, new { message = tailoredAdvice ? "Geen TAObject gevonden." : "Geen MainBuilding gevonden." });
                return;
            }

            // An object is known by the values of its ObjectLocation.
            var objectKey = string.Join("|", objectNode.SelectNodes(".//ObjectLocation//*[not(*)]").Cast<XmlNode>().Select(node => node.Name + "=" + node.InnerText.Trim()));
            if (action != "register" && !_registrations.ContainsKey(objectKey))
            {
                Reply(response, HttpStatusCode.Conflict, new { message = "Er is geen eerdere registratie van dit object om te " + action + "." });
                return;
            }

            var number = System.Threading.Interlocked.Increment(ref _lastNumber).ToString();
            _registrations[objectKey] = number;
            var buildings = tailoredAdvice ? new XmlNode[0] : document.SelectNodes("//MainBuilding | //ReferenceBuilding").Cast<XmlNode>().ToArray();
            Reply(response, HttpStatusCode.OK, new
            {
                registratieTijdstip = DateTime.Now,
                certificaatnummer = tailoredAdvice ? string.Empty : number,
                registratienummer = tailoredAdvice ? number : string.Empty,
                objectLocaties = buildings.Select(building => ObjectLocatie(building, number)).ToList()
            });
        }

        private object ObjectLocatie(XmlNode building, string certificaatnummer)
        {
            string Value(string name) => building.SelectSingleNode("./ObjectLocation//" + name)?.InnerText.Trim() ?? string.Empty;
            List<string> Ids(string name) => building.SelectNodes("./ObjectLocation//" + name).Cast<XmlNode>().Select(node => node.InnerText.Trim().TrimStart('0')).Where(id => id.Length > 0).ToList();

            var pdfBestandId = Guid.NewGuid().ToString("N");
            var address = $"{Value("ZipCode")} {Value("Number")}{Value("Letter")} {Value("Addition")}".Trim();
            _pdfs[pdfBestandId] = PdfText.Create($"Energielabel {certificaatnummer}\n{address}\nGeregistreerd {DateTime.Now:dd-MM-yyyy HH:mm}", 8.27, 11.69);
            return new
            {
                bagIdentificatie = new
                {
                    verblijfsobjectIds = Ids("BAGResidenceId"),
                    pandIds = Ids("BAGBuildingId"),
                    ligplaatsIds = Ids("BAGBerthId"),
                    standplaatsIds = Ids("BAGPitchId")
                },
                postadres = new
                {
                    straatnaam = string.Empty,
                    huisnummer = Value("Number"),
                    huisletter = Value("Letter"),
                    huisnummertoevoeging = Value("Addition"),
                    postcode = Value("ZipCode"),
                    plaats = string.Empty,
                    gebouwaanduiding = Value("BuildingAnnotation")
                },
                provisionalIdentification = new
                {
                    projectName = Value("ProjectName"),
                    projectObject = Value("ProjectObject"),
                    provisionalId = Value("ProvisionalId")
                },
                pdfBestandId
            };
        }

        private static void Redirect(HttpListenerResponse response, string location)
        {
            response.Redirect(location);
            response.Close();
        }

        private static void Reply(HttpListenerResponse response, HttpStatusCode statusCode, object content)
        {
            Write(response, statusCode, "application/json", Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(content)));
        }

        private static void Write(HttpListenerResponse response, HttpStatusCode statusCode, string contentType, byte[] content)
        {
            response.StatusCode = (int)statusCode;
            response.ContentType = contentType;
            response.ContentLength64 = content.Length;
            response.OutputStream.Write(content, 0, content.Length);
            response.Close();
        }
    }
}
