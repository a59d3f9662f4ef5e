// Stand-in for the game's own web server: GET /config and GET /verifyCoupon?coupon=X, on loopback only.
// Settings come from config.json and the coupon table from coupons.json (both beside the program);
// used coupon codes are kept in <state dir>/used_coupons.txt, one code a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;

public static class Program
{
	static JsonElement config;
	static Dictionary<string, JsonElement> coupons = new Dictionary<string, JsonElement>(StringComparer.OrdinalIgnoreCase);
	static HashSet<string> usedCoupons = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
	static string usedFile;

	public static void Main(string[] args)
	{
		int port = 8080;
		string stateDir = null;
		for (int i = 0; i + 1 < args.Length; i++)
		{
			if (args[i] == "--port") port = int.Parse(args[++i]);
			else if (args[i] == "--state") stateDir = args[++i];
		}
		if (stateDir == null) stateDir = Directory.CreateTempSubdirectory("configserver-").FullName;
		Directory.CreateDirectory(stateDir);
		usedFile = Path.Combine(stateDir, "used_coupons.txt");
		if (File.Exists(usedFile))
		{
			foreach (string line in File.ReadAllLines(usedFile))
			{
				if (line.Trim().Length > 0) usedCoupons.Add(line.Trim());
			}
		}

		config = JsonDocument.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "config.json"))).RootElement;
		foreach (JsonElement coupon in JsonDocument.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "coupons.json"))).RootElement.EnumerateArray())
		{
			coupons[coupon.GetProperty("code").GetString()] = coupon;
		}

		if (port == 0)
		{
			// HttpListener cannot take port 0, so ask the system for a free one first.
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
		}
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		Console.WriteLine("listening http://127.0.0.1:" + port);
		Console.Out.Flush();

		while (true)
		{
			HttpListenerContext context = listener.GetContext();
			string path = context.Request.Url.AbsolutePath;
			string body = null;
			if (context.Request.HttpMethod == "GET" && path == "/config") body = ConfigJson();
			else if (context.Request.HttpMethod == "GET" && path == "/verifyCoupon") body = VerifyCoupon(context.Request.QueryString["coupon"]);

			context.Response.StatusCode = body == null ? 404 : 200;
			context.Response.ContentType = body == null ? "text/plain" : "application/json";
			byte[] bytes = Encoding.UTF8.GetBytes(body ?? "not found");
			context.Response.ContentLength64 = bytes.Length;
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}
	}

	// Every key WebClientCenter.coroutine_config reads, typed as it casts them: LitJson's (int) needs a
	// number without a point, its (double) needs one with a point, so decimals always carry one.
	static string ConfigJson()
	{
		StringBuilder sb = new StringBuilder("{");
		foreach (string key in new[] { "gamble_period", "interstitial_period" })
			sb.Append('"').Append(key).Append("\":").Append(config.GetProperty(key).GetInt32()).Append(',');
		foreach (string key in new[] { "bombbird_probability", "coinbird_probability", "ragebird_probability", "timebird_probability" })
			sb.Append('"').Append(key).Append("\":").Append(Decimal(config.GetProperty(key).GetDouble())).Append(',');
		sb.Append("\"timestamp\":").Append((int)DateTimeOffset.UtcNow.ToUnixTimeSeconds()).Append(',');
		List<string> rotation = new List<string>();
		foreach (JsonElement period in config.GetProperty("interstitial_rotation").EnumerateArray())
			rotation.Add(period.GetInt32().ToString(CultureInfo.InvariantCulture));
		sb.Append("\"interstitial_rotation\":[").Append(string.Join(",", rotation)).Append("],");
		foreach (string key in new[] { "rubi_drop_ratio", "max_cr_frequency", "cr_interval" })
			sb.Append('"').Append(key).Append("\":").Append(config.GetProperty(key).GetInt32()).Append(',');
		sb.Append("\"fanpage\":").Append(JsonSerializer.Serialize(config.GetProperty("fanpage").GetString()));
		return sb.Append('}').ToString();
	}

	static string Decimal(double value)
	{
		return value.ToString("0.0###############", CultureInfo.InvariantCulture);
	}

	// The answers CouponPanel.RefreshReslut reads: "result" a string; on success "coin" and "rubi" as ints.
	static string VerifyCoupon(string code)
	{
		JsonElement coupon;
		if (code == null || !coupons.TryGetValue(code, out coupon)) return "{\"result\":\"invalid\"}";
		if (usedCoupons.Contains(code)) return "{\"result\":\"used_coupon\"}";

		string known = coupon.GetProperty("code").GetString();
		usedCoupons.Add(known);
		File.AppendAllText(usedFile, known + "\n");
		return "{\"result\":\"success\",\"coin\":" + coupon.GetProperty("coin").GetInt32() + ",\"rubi\":" + coupon.GetProperty("rubi").GetInt32() + "}";
	}
}
