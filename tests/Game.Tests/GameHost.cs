// The host of one test: a fresh engine, a fresh save folder and the server stand-in on loopback, joined
// the way the start joins them. The engine is one per process, so the tests run one at a time.
using System;
using System.Diagnostics;
using System.IO;
using LocalServer;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class GameHost : IDisposable
{
	public readonly GameServer Server;

	public GameHost()
	{
		EngineHost.Reset();
		EngineHost.PersistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Server = GameServer.Start();
	}

	/// <summary>The start's own boot: the host's part, then AppRootScene wakes.</summary>
	public AppRootScene Boot()
	{
		return Program.Boot(Server);
	}

	/// <summary>The host's part only (server, prefabs, scenes, shipped tables): for a job's entry class.</summary>
	public void Connect()
	{
		Program.Connect(Server);
	}

	/// <summary>
	/// Runs frames until the condition holds; replies and table decoding take real time, so a frame
	/// that finds nothing to do waits a moment. False when the time runs out.
	/// </summary>
	public bool RunUntil(Func<bool> condition, int seconds = 60)
	{
		Stopwatch clock = Stopwatch.StartNew();
		while (!condition())
		{
			if (clock.Elapsed.TotalSeconds > seconds)
			{
				return false;
			}
			EngineHost.RunFrame();
			System.Threading.Thread.Sleep(1);
		}
		return true;
	}

	public void Dispose()
	{
		EngineHost.Quit();
		Server.Dispose();
		try { Directory.Delete(EngineHost.PersistentDataPath, true); } catch (IOException) { }
	}
}
