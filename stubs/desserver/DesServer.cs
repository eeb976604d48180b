// Stand-in for the DES server, which is not part of this code. It answers, over plain SOAP 1.1 on
// 127.0.0.1, the 14 operations under /KFS/axis2/services/ that the client library's proxies call.
// Every answer is computed from the request and the data file (desserver-data.xml): passwords are
// checked with the client's own Utils.Encrypt and the key text in the file, sent pages are checked
// against their checksum and stored under their job, what is known of each job is kept in its folder
// (job.xml) so that a restart finds it again, a login sets a session cookie, and the licence check
// always refuses.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Galtarix.DES.Input.Common.Util;

namespace Galtarix.Stubs.DesServer
{
	public class DesPage
	{
		public int Part;
		public string File;
		public string Destination;
		public Dictionary<string, string> IndexFields = new Dictionary<string, string>();
	}

	public class DesJob
	{
		public string JobId;
		public string UserName;
		public string Service;
		public string InboxUser;
		public bool Closed;
		public List<DesPage> Pages = new List<DesPage>();
	}

	public class DesTrackingEvent
	{
		public string JobId;
		public string UserName;
		public string EventType;
		public bool Successful;
		public int PageCount;
	}

	public class DesServer
	{
		private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
		private static readonly XNamespace Xsi = "http://www.w3.org/2001/XMLSchema-instance";
		private const string ServicesPath = "/KFS/axis2/services/";

		private readonly string dataFile;
		private readonly string storeDir;
		/// <summary>Held while a request is answered; readers of the lists below take it too.</summary>
		public readonly object Sync = new object();
		private HttpListener listener;
		private XElement data;
		private DateTime dataTime;

		public readonly Dictionary<string, DesJob> Jobs = new Dictionary<string, DesJob>();
		public readonly List<string> DroppedJobs = new List<string>();
		public readonly List<DesTrackingEvent> Tracking = new List<DesTrackingEvent>();
		public readonly List<string> LoggedOut = new List<string>();

		public DesServer(string dataFile, string storeDir)
		{
			this.dataFile = Path.GetFullPath(dataFile);
			this.storeDir = Path.GetFullPath(storeDir);
			// The jobs that an earlier run kept in the store (see Keep) are known again.
			foreach (string file in Directory.Exists(this.storeDir) ? Directory.GetFiles(this.storeDir, "job.xml", SearchOption.AllDirectories) : new string[0])
			{
				XElement x = XElement.Load(file);
				DesJob job = new DesJob { JobId = Attr(x, "id"), UserName = Attr(x, "user"), Service = Attr(x, "service"), InboxUser = Attr(x, "inboxUser"), Closed = Attr(x, "closed") == "true" };
				foreach (XElement p in x.Elements("page"))
				{
					DesPage page = new DesPage { Part = int.Parse(Attr(p, "part")), File = Attr(p, "file"), Destination = Attr(p, "destination") };
					foreach (XElement field in p.Elements("field"))
					{
						page.IndexFields[Attr(field, "name")] = Attr(field, "value");
					}
					job.Pages.Add(page);
				}
				Jobs[job.JobId] = job;
			}
		}

		public void Start(int port)
		{
			listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + ServicesPath);
			listener.Start();
			HttpListener current = listener;
			Thread thread = new Thread(() => Serve(current));
			thread.IsBackground = true;
			thread.Start();
		}

		public void Stop()
		{
			if (listener != null)
			{
				listener.Close();
				listener = null;
			}
		}

		private void Serve(HttpListener current)
		{
			while (current.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = current.GetContext();
				}
				catch (Exception)
				{
					return;
				}
				ThreadPool.QueueUserWorkItem(_ => Handle(context));
			}
		}

		private void Handle(HttpListenerContext context)
		{
			try
			{
				XElement request;
				using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
				{
					request = XDocument.Parse(reader.ReadToEnd()).Root.Element(Soap + "Body").Elements().First();
				}
				XNamespace ns = request.Name.Namespace;
				XElement result;
				lock (Sync)
				{
					result = Answer(request.Name.LocalName, request, ns);
				}
				if (request.Name.LocalName == "login2")
				{
					// A login opens a session, as the servlet container does: its cookie comes with the reply.
					context.Response.AppendCookie(new Cookie("JSESSIONID", Guid.NewGuid().ToString("N"), "/KFS"));
				}
				XDocument reply = new XDocument(new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soapenv", Soap),
					new XElement(Soap + "Body", new XElement(ns + (request.Name.LocalName + "Response"), result))));
				Write(context, 200, reply.ToString(SaveOptions.DisableFormatting));
			}
			catch (Exception e)
			{
				Write(context, 500, new XElement(Soap + "Envelope", new XElement(Soap + "Body", new XElement(Soap + "Fault",
					new XElement("faultcode", "soapenv:Server"), new XElement("faultstring", e.Message)))).ToString());
			}
		}

		private static void Write(HttpListenerContext context, int status, string body)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(body);
			context.Response.StatusCode = status;
			context.Response.ContentType = "text/xml; charset=utf-8";
			context.Response.ContentLength64 = bytes.Length;
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}

		/// <summary>The data file, read again whenever it changes on disk.</summary>
		private XElement Data
		{
			get
			{
				DateTime time = File.GetLastWriteTimeUtc(dataFile);
				if (data == null || time != dataTime)
				{
					data = XDocument.Load(dataFile).Root;
					dataTime = time;
				}
				return data;
			}
		}

		private XElement Answer(string op, XElement rq, XNamespace ns)
		{
			XElement ret = new XElement(ns + "return");
			Func<string, object, XElement> el = (name, value) => new XElement(ns + name, value);
			switch (op)
			{
				case "ping":
					ret.Value = "pong";
					break;
				case "isLicenseValid":
					// A licence check: this stand-in never grants a licence.
					ret.Add(el("licenseValid", "false"), el("retryOk", "false"));
					break;
				case "validateUser":
				{
					XElement user = FindUser(Text(rq, "userName"));
					ret.Add(el("valid", user != null ? "true" : "false"), el("resultCode", user != null ? 0 : 7));
					ret.Add(user != null ? el("correctCaseUserName", Attr(user, "name")) : el("errorMessage", "User not assigned to device"));
					break;
				}
				case "getAllUsers2":
				{
					string after = Text(rq, "afterThisUser");
					string limitText = Text(rq, "numberLimit");
					IEnumerable<string> names = Data.Element("users").Elements("user").Select(u => Attr(u, "name"))
						.OrderBy(n => n, StringComparer.OrdinalIgnoreCase)
						.Where(n => string.IsNullOrEmpty(after) || StringComparer.OrdinalIgnoreCase.Compare(n, after) > 0);
					if (!string.IsNullOrEmpty(limitText))
					{
						names = names.Take(int.Parse(limitText));
					}
					ret.Add(el("resultCode", 0), names.Select(n => el("usersArray", n)));
					break;
				}
				case "login2":
				{
					XElement user = Authenticate(Text(rq, "userName"), Text(rq, "encryptedPassword"));
					if (user == null)
					{
						// 1: a refused login; not one of the error codes (2, 3) on which the client throws.
						ret.Add(el("resultCode", 1), el("userLoggedIn", "false"), el("errorMessage", "Invalid user name or password"));
					}
					else
					{
						ret.Add(el("resultCode", 0), el("userLoggedIn", "true"), el("correctCaseUserName", Attr(user, "name")));
						ret.Add(user.Elements("shortcut").Select(s => Destination(ns, "personalShortCuts", s, Attr(s, "kind") == "personal" ? 3 : 2)));
					}
					break;
				}
				case "logout2":
					LoggedOut.Add(Text(rq, "userName"));
					ret.Add(el("resultCode", 0));
					break;
				case "getProfile":
					Profile(rq, ret, ns);
					break;
				case "getIndexFields":
				case "getScanSettings":
				{
					XElement shortcut = FindShortcut(rq);
					if (shortcut == null)
					{
						ret.Add(el("resultCode", 2), el("errorMessage", "Unknown shortcut or user"));
					}
					else if (op == "getIndexFields")
					{
						ret.Add(el("resultCode", 0), shortcut.Elements("indexField").Select(f => IndexField(ns, f)));
					}
					else
					{
						ret.Add(el("resultCode", 0), shortcut.Elements("scanSetting").Select(s => el("settings", new object[] { el("name", Attr(s, "name")), el("value", Attr(s, "value")) })));
					}
					break;
				}
				case "trackDocument":
				{
					XElement r = rq.Elements().First();
					Tracking.Add(new DesTrackingEvent { JobId = Text(r, "jobId"), UserName = Text(r, "userName"), EventType = Text(r, "eventType"),
						Successful = Text(r, "successful") == "true", PageCount = int.Parse(Text(r, "pageCount") ?? "-1") });
					ret.Add(el("resultCode", 0));
					break;
				}
				case "startJob":
				{
					XElement r = rq.Elements().First();
					if (!JobUserOk(r))
					{
						ret.Add(el("resultCode", 2), el("retryOk", "false"), el("errorMessage", "Invalid user name or password"));
						break;
					}
					string jobId = Text(r, "jobId");
					Jobs[jobId] = new DesJob { JobId = jobId, UserName = Text(r, "userName") };
					Keep(Jobs[jobId]);
					ret.Add(el("resultCode", 0), el("jobId", jobId));
					break;
				}
				case "sendImage":
				case "sendToInbox":
				case "submitRequest":
				{
					string error = Submit(op, rq);
					ret.Add(el("resultCode", error == null ? 0 : 2), el("retryOk", "false"));
					if (error != null)
					{
						ret.Add(el("errorMessage", error));
					}
					break;
				}
				default:
					throw new InvalidOperationException("Unknown operation " + op);
			}
			return ret;
		}

		/// <summary>One part of a job: checked against its checksum, stored, and closing or dropping the job.</summary>
		private string Submit(string op, XElement rq)
		{
			XElement r = rq.Elements().First();
			byte[] image = Convert.FromBase64String(Text(rq, "image") ?? "");
			byte[] metadata = Convert.FromBase64String(Text(rq, "metadata") ?? "");
			if (!Utils.Encrypt(Utils.GetCheckSum(image), Key).SequenceEqual(metadata))
			{
				return "Checksum mismatch";
			}
			DesJob job;
			if (!JobUserOk(r))
			{
				return "Invalid user name or password";
			}
			if (!Jobs.TryGetValue(Text(r, "jobId") ?? "", out job) || job.Closed)
			{
				return "Unknown or closed job";
			}
			job.Service = op;
			job.InboxUser = Text(r, "inboxUser");
			string jobDir = Path.Combine(storeDir, job.JobId);
			if (Text(r, "cancelled") == "true" || Text(r, "aborted") == "true")
			{
				Jobs.Remove(job.JobId);
				DroppedJobs.Add(job.JobId);
				if (Directory.Exists(jobDir))
				{
					Directory.Delete(jobDir, true);
				}
				return null;
			}
			if (image.Length > 0)
			{
				Directory.CreateDirectory(jobDir);
				DesPage page = new DesPage { Part = int.Parse(Text(r, "partNumber")) };
				page.File = Path.Combine(jobDir, page.Part + (Text(r, "imageType") == "1" ? ".jpeg" : ".tiff"));
				File.WriteAllBytes(page.File, image);
				XElement destination = r.Elements().FirstOrDefault(e => e.Name.LocalName == "destination");
				if (destination != null)
				{
					page.Destination = Text(destination, "shortcutName");
					foreach (XElement field in destination.Elements().Where(e => e.Name.LocalName == "indexFields"))
					{
						page.IndexFields[Text(field, "name")] = Text(field, "value");
					}
				}
				job.Pages.Add(page);
			}
			job.Closed = Text(r, "done") == "true";
			Keep(job);
			return null;
		}

		/// <summary>Writes what is known of the job to job.xml in its folder, where a restart finds it again.</summary>
		private void Keep(DesJob job)
		{
			string jobDir = Path.Combine(storeDir, job.JobId);
			Directory.CreateDirectory(jobDir);
			new XElement("job", Attribute("id", job.JobId), Attribute("user", job.UserName), Attribute("service", job.Service),
				Attribute("inboxUser", job.InboxUser), Attribute("closed", job.Closed),
				job.Pages.Select(p => new XElement("page", Attribute("part", p.Part), Attribute("file", p.File), Attribute("destination", p.Destination),
					p.IndexFields.Select(f => new XElement("field", Attribute("name", f.Key), Attribute("value", f.Value)))))).Save(Path.Combine(jobDir, "job.xml"));
		}

		/// <summary>An attribute, or nothing when the value is null.</summary>
		private static XAttribute Attribute(string name, object value)
		{
			return value == null ? null : new XAttribute(name, value);
		}

		/// <summary>
		/// The profile: unchanged (id only) when the device holds the current id and timestamp, else
		/// the global shortcuts plus one destination per coversheet / send-to-me / send-to-inbox flag.
		/// </summary>
		private void Profile(XElement rq, XElement ret, XNamespace ns)
		{
			XElement r = rq.Elements().First();
			XElement global = Data.Element("global");
			string profileId = Attr(Data, "profileId");
			long timestamp = (long) (dataTime - new DateTime(1970, 1, 1)).TotalMilliseconds;
			ret.Add(new XElement(ns + "resultCode", 0));
			if (global == null)
			{
				return;
			}
			ret.Add(new XElement(ns + "profileId", profileId));
			if (Text(r, "currentProfileId") == profileId && Text(r, "currentProfileTimestamp") == timestamp.ToString())
			{
				return;
			}
			ret.Add(new XElement(ns + "profileTimestamp", timestamp));
			ret.Add(global.Elements("shortcut").Select(s => Destination(ns, "shortcuts", s, 1)));
			string[] flags = { "sendToMe", "coversheet", null, "sendToInbox" };
			for (int i = 0; i < flags.Length; i++)
			{
				if (flags[i] != null && Attr(global, flags[i]) == "true")
				{
					ret.Add(new XElement(ns + "shortcuts", new XElement(ns + "backendType", 4 + i), new XElement(ns + "shortcutName", flags[i]), new XElement(ns + "shortcutTypeOrdinal", 1)));
				}
			}
		}

		private static XElement Destination(XNamespace ns, string name, XElement s, int ordinal)
		{
			return new XElement(ns + name,
				new XElement(ns + "backendType", Attr(s, "backendType") ?? "1"),
				new XElement(ns + "backendId", Attr(s, "backendId")),
				new XElement(ns + "dataStoreName", Attr(s, "dataStore")),
				new XElement(ns + "displayValue", Attr(s, "display")),
				new XElement(ns + "formTypeId", Attr(s, "formType")),
				new XElement(ns + "id", Attr(s, "id")),
				new XElement(ns + "value", Attr(s, "name")),
				new XElement(ns + "shortcutName", Attr(s, "name")),
				new XElement(ns + "shortcutTypeOrdinal", ordinal),
				s.Elements("indexField").Select(f => IndexField(ns, f)));
		}

		private static XElement IndexField(XNamespace ns, XElement f)
		{
			XElement field = new XElement(ns + "indexFields");
			foreach (string name in new[] { "dataType", "name", "value", "min", "max", "displayName" })
			{
				if (Attr(f, name) != null)
				{
					field.Add(new XElement(ns + name, Attr(f, name)));
				}
			}
			foreach (string name in new[] { "required", "hidden", "forceMatch" })
			{
				field.Add(new XElement(ns + name, Attr(f, name) == "true" ? "true" : "false"));
			}
			if (Attr(f, "options") != null)
			{
				field.Add(Attr(f, "options").Split(',').Select(o => new XElement(ns + "options", o)));
			}
			return field;
		}

		private string Key
		{
			get { return Attr(Data, "encryptionKey"); }
		}

		private XElement FindUser(string name)
		{
			return Data.Element("users").Elements("user").FirstOrDefault(u => string.Equals(Attr(u, "name"), name, StringComparison.OrdinalIgnoreCase));
		}

		/// <summary>The user whose password, encrypted with the client's Utils and key text, matches; else null.</summary>
		private XElement Authenticate(string name, string encryptedPassword)
		{
			XElement user = FindUser(name);
			if (user == null || encryptedPassword == null)
			{
				return null;
			}
			byte[] expected = Utils.Encrypt(Encoding.UTF8.GetBytes(Attr(user, "password")), Key);
			return expected.SequenceEqual(Convert.FromBase64String(encryptedPassword)) ? user : null;
		}

		/// <summary>A job without a user name is anonymous; one with a user name must carry the user's password.</summary>
		private bool JobUserOk(XElement r)
		{
			return string.IsNullOrEmpty(Text(r, "userName")) || Authenticate(Text(r, "userName"), Text(r, "encryptedPassword")) != null;
		}

		/// <summary>
		/// The named shortcut among the user's (when a user is given, with the right password) and the global ones.
		/// The cover sheet, send-to-me and send-to-inbox destinations are asked for without a shortcut name: for
		/// them it is the global element, which holds their scan settings.
		/// </summary>
		private XElement FindShortcut(XElement rq)
		{
			XElement r = rq.Elements().First();
			IEnumerable<XElement> shortcuts = Data.Element("global").Elements("shortcut");
			if (!string.IsNullOrEmpty(Text(r, "userName")))
			{
				XElement user = Authenticate(Text(r, "userName"), Text(r, "encryptedPassword"));
				if (user == null)
				{
					return null;
				}
				shortcuts = user.Elements("shortcut").Concat(shortcuts);
			}
			if (string.IsNullOrEmpty(Text(r, "shortcutName")))
			{
				return Data.Element("global");
			}
			return shortcuts.FirstOrDefault(s => Attr(s, "name") == Text(r, "shortcutName"));
		}

		private static string Attr(XElement e, string name)
		{
			XAttribute a = e.Attribute(name);
			return a == null ? null : a.Value;
		}

		/// <summary>The text of the named child (any namespace); null when absent or nil.</summary>
		private static string Text(XElement e, string localName)
		{
			XElement child = e.Elements().FirstOrDefault(c => c.Name.LocalName == localName);
			if (child == null || (string) child.Attribute(Xsi + "nil") == "true")
			{
				return null;
			}
			return child.Value;
		}
	}
}
