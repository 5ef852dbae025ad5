/*
 * Singleton TCP link to the game server: Connect closes any earlier client and opens a UTF-8
 * writer with no BOM, \n line ends and AutoFlush, so each SendBusinessContent call sends one line
 * at once.
 */
using System.IO;
using System.Net.Sockets;
using System.Text;

/// <summary>
/// 和游戏服务器的连接: 每条业务消息是一行 UTF-8 文本
/// </summary>
public class NetManager
{
	private static NetManager instance;

	public static NetManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new NetManager();
			}
			return instance;
		}
	}

	private TcpClient client;

	private StreamWriter writer;

	/// <summary>
	/// 连接服务器, 主机和端口由调用者给出
	/// </summary>
	public void Connect(string host, int port)
	{
		if (client != null)
		{
			client.Close();
		}
		client = new TcpClient(host, port);
		writer = new StreamWriter(client.GetStream(), new UTF8Encoding(false));
		writer.NewLine = "\n";
		writer.AutoFlush = true;
	}

	public void SendBusinessContent(string content)
	{
		writer.WriteLine(content);
	}
}
