// Stand-in for the game server, which can't be had here: a TCP listener on loopback that prints
// and keeps each text line a client sends, so the host can read what the game sent. It answers nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

public class GameServer
{
	readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);

	readonly List<string> lines = new List<string>();

	/// <summary>Starts listening on a free loopback port.</summary>
	public void Start()
	{
		listener.Start();
		Task.Run(Accept);
	}

	public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

	/// <summary>The lines received so far, in order.</summary>
	public List<string> Lines
	{
		get { lock (lines) { return new List<string>(lines); } }
	}

	/// <summary>Waits until a received line matches; false when none did within the time.</summary>
	public bool WaitFor(Predicate<string> match, int timeoutMs)
	{
		lock (lines)
		{
			DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
			while (!lines.Exists(match))
			{
				TimeSpan left = end - DateTime.Now;
				if (left <= TimeSpan.Zero)
				{
					return false;
				}
				Monitor.Wait(lines, left);
			}
			return true;
		}
	}

	public void Stop()
	{
		listener.Stop();
	}

	async Task Accept()
	{
		try
		{
			while (true)
			{
				TcpClient client = await listener.AcceptTcpClientAsync();
				_ = Task.Run(() => Read(client));
			}
		}
		catch (Exception)
		{
			// the listener was stopped
		}
	}

	void Read(TcpClient client)
	{
		using (StreamReader reader = new StreamReader(client.GetStream(), Encoding.UTF8))
		{
			try
			{
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					Console.WriteLine("server got: " + line);
					lock (lines)
					{
						lines.Add(line);
						Monitor.PulseAll(lines);
					}
				}
			}
			catch (IOException)
			{
				// the client went away
			}
		}
	}
}
