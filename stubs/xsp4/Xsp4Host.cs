// Stand-in for xsp4, whose launcher does not start on Debian 12's Mono (its Mono.Security lacks the TLS types
// xsp4.exe names). It serves a site folder the way xsp4 does: ASP.NET's own System.Web.Hosting runs the
// pages, handlers and web.config; an HttpListener on 127.0.0.1 hands it the requests.
// Use: mono Xsp4Host.exe --root <site folder> --port <port>   (the exe must also sit in <site folder>/bin)
using System;
using System.IO;
using System.Net;
using System.Web;
using System.Web.Hosting;

public class Xsp4Host : MarshalByRefObject
{
	// A request whose response is kept as bytes, for images.
	private class WorkerRequest : SimpleWorkerRequest
	{
		public MemoryStream Body = new MemoryStream();
		public string ContentType = "text/html";
		public int Status = 200;

		public WorkerRequest(string page, string query)
			: base(page, query, TextWriter.Null)
		{
		}

		public override void SendStatus(int statusCode, string statusDescription)
		{
			Status = statusCode;
		}

		public override void SendKnownResponseHeader(int index, string value)
		{
			if (index == HeaderContentType)
				ContentType = value;
		}

		public override void SendResponseFromMemory(byte[] data, int length)
		{
			Body.Write(data, 0, length);
		}
	}

	// Runs one request in the site's application domain: returns status, content type and body.
	public object[] Process(string page, string query)
	{
		WorkerRequest request = new WorkerRequest(page, query);
		HttpRuntime.ProcessRequest(request);
		return new object[] { request.Status, request.ContentType, request.Body.ToArray() };
	}

	public static void Main(string[] args)
	{
		string root = ".";
		int port = 8080;
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--root")
				root = args[i + 1];
			else if (args[i] == "--port")
				port = int.Parse(args[i + 1]);
		}

		Xsp4Host host = (Xsp4Host)ApplicationHost.CreateApplicationHost(typeof(Xsp4Host), "/", Path.GetFullPath(root));
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		Console.WriteLine("Listening on http://127.0.0.1:" + port + "/");
		for (;;)
		{
			HttpListenerContext context = listener.GetContext();
			string page = context.Request.Url.AbsolutePath.TrimStart('/');
			string query = context.Request.Url.Query.TrimStart('?');
			object[] result = host.Process(page, query);
			byte[] body = (byte[])result[2];
			context.Response.StatusCode = (int)result[0];
			context.Response.ContentType = (string)result[1];
			context.Response.ContentLength64 = body.Length;
			context.Response.OutputStream.Write(body, 0, body.Length);
			context.Response.Close();
		}
	}
}
