/*
 * Nested data types. The response holds a GameConfig, which holds an asset string and a
 * ServersConfig. ServersConfig names login, lobby, match and chat entries, and each entry is a
 * ServerConfig holding one address string.
 */
using UnityEngine;
public class GameConfigRes
{
	public GameConfigRes ()
	{
	}

	public GameConfig config{ get; set; }
}

public class GameConfig
{
	public GameConfig ()
	{
	}

	public ServersConfig servers{ get; set; }
	public string asset{ get; set; }

}

public class ServersConfig
{
	public ServersConfig ()
	{
	}

	public ServerConfig login{ get; set; }

	public ServerConfig lobby{ get; set; }

	public ServerConfig match{ get; set; }

	public ServerConfig chat{ get; set; }


}

public class ServerConfig
{
	public ServerConfig ()
	{
	}

	public string address{ get; set; }
}
