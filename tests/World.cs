// Test helper: one fresh engine world with the host's level 0, in a temporary working directory,
// with the server stand-in (or a changed copy of it) on a free port, and the printed lines caught.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class World : IDisposable
{
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;
	readonly string home = Directory.GetCurrentDirectory();
	readonly string dir = Directory.CreateTempSubdirectory("game").FullName;
	Process server;
	string catalogueFile;

	/// <summary>catalogue: null for none, or a change to the stand-in's catalogue text.</summary>
	public World(Func<string, string> catalogue)
	{
		Directory.SetCurrentDirectory(dir);
		PlayerPrefs.DeleteAll();
		Environment.SetEnvironmentVariable("ANDROID_ID", "device42");
		int port = FreePort();
		if (catalogue != null) Serve(catalogue, port);
		Environment.SetEnvironmentVariable("WWW_SERVER", "http://127.0.0.1:" + port);
		Console.SetOut(output);
	}

	public World() : this(text => text) { }

	void Serve(Func<string, string> catalogue, int port)
	{
		string root = AppContext.BaseDirectory;
		while (!Directory.Exists(Path.Combine(root, "stubs", "www"))) root = Path.GetDirectoryName(root);
		string from = Path.Combine(root, "stubs", "www", "product", "WT2014"), to = Path.Combine(dir, "www", "product", "WT2014");
		Directory.CreateDirectory(to);
		foreach (string f in Directory.GetFiles(from)) File.Copy(f, Path.Combine(to, Path.GetFileName(f)));
		catalogueFile = Path.Combine(to, "endpoint.php");
		Rewrite(catalogue);
		server = Process.Start(new ProcessStartInfo("python3", $"-m http.server {port} --bind 127.0.0.1 --directory www")
			{ WorkingDirectory = dir, RedirectStandardError = true, RedirectStandardOutput = true });
		for (int i = 0; i < 100; i++)
		{
			try { new TcpClient("127.0.0.1", port).Dispose(); return; }
			catch (SocketException) { System.Threading.Thread.Sleep(50); }
		}
	}

	/// <summary>Changes the catalogue the server gives from now on.</summary>
	public void Rewrite(Func<string, string> change) => File.WriteAllText(catalogueFile, change(File.ReadAllText(catalogueFile)));

	static int FreePort()
	{
		var l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	/// <summary>Builds level 0 and runs the given host commands.</summary>
	public World Start(params string[] commands)
	{
		Session.Start();
		return Run(commands);
	}

	public World Run(params string[] commands)
	{
		foreach (string c in commands) Session.Run(c);
		return this;
	}

	/// <summary>Drags the balloon onto a day and waits until its skyline is up.</summary>
	public World Land(int day) => Run("wait 1", "press MAIN_GROUP/Calendar/Mongolfiera", "move MAIN_GROUP/Caselle/DayItem_" + day, "wait 0.5", "release", "wait 2.5");

	/// <summary>From the start: the day's skyline, its start button, the countdown; the game runs.</summary>
	public World Play(int day) => Start().Land(day).Run($"tap SCREEN_SKYLINE_{day}(Clone)/StartButton", "wait 4");

	/// <summary>Drags each of a puzzle's eight pieces onto its place.</summary>
	public World PlacePieces(string game)
	{
		for (int i = 1; i <= 8; i++)
			Run($"press {game}/Piece_{i}", $"move {game}/Position_{i}", "wait 0.1", "release", "wait 0.1");
		return this;
	}

	/// <summary>The stars the score screen shows once the game has ended.</summary>
	public int Stars()
	{
		for (int i = 0; i < 1500 && Find("SCREEN_Score(Clone)") == null; i++) Engine.Step();
		Run("wait 1.5");
		return Get<ScoreScreen>("SCREEN_Score(Clone)").stars;
	}

	public string Output => output.ToString();
	public GameObject Find(string path) => Engine.Find(path, true);
	public T Get<T>(string path) where T : class => Find(path).GetComponent<T>();
	public GameManager GM => Get<GameManager>("MAIN_GROUP");
	public bool Active(string path) => Find(path) is GameObject g && g.activeInHierarchy;

	public void Dispose()
	{
		Console.SetOut(console);
		if (server != null) { server.Kill(); server.WaitForExit(); }
		Directory.SetCurrentDirectory(home);
		Directory.Delete(dir, true);
		Assert.DoesNotContain("error:", Output);
	}
}
