/*
 * A stand-in for the marketplace's web API, nothing more: the listings of a keyword, 3 a page,
 * and the users' profiles, with the phone only for the account's Basic credentials.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Marketplace
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			Serve(args.Length > 0 ? args[0] : "http://localhost:5080/");
			Console.WriteLine("Listening; Ctrl+C ends.");
			Thread.Sleep(Timeout.Infinite);
		}

		public static HttpListener Serve(string url)
		{
			var market = JObject.Parse(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "market.json")));
			var account = market["account"];
			var basic = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(account["username"] + ":" + account["password"]));
			var listener = new HttpListener();
			listener.Prefixes.Add(url);
			listener.Start();
			new Thread(() =>
			{
				while (listener.IsListening)
				{
					var context = listener.GetContext();
					var request = context.Request;
					var path = request.Url.AbsolutePath.Trim('/').Split('/');
					object data = null;
					if (path.Length == 2 && path[1] == "items")
					{
						var q = request.QueryString["q"] ?? "";
						var page = int.Parse(request.QueryString["page"] ?? "1");
						data = market["items"].Where(i => ((string)i["title"]).IndexOf(q, StringComparison.OrdinalIgnoreCase) >= 0)
							.Skip((page - 1) * 3).Take(3).Select(i => new { id = i["id"], user_id = i["user_id"], url = i["url"] });
					}
					else if (path.Length == 3 && path[1] == "users")
					{
						var user = market["users"].FirstOrDefault(u => (string)u["id"] == path[2])?.DeepClone();
						if (user != null && request.Headers["Authorization"] != basic) user["phone"] = null;
						data = user;
					}
					var body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(new { data }));
					context.Response.StatusCode = data == null ? 404 : 200;
					context.Response.ContentType = "application/json";
					context.Response.OutputStream.Write(body, 0, body.Length);
					context.Response.Close();
				}
			}) { IsBackground = true }.Start();
			return listener;
		}
	}
}
