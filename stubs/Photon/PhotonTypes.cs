// Stand-in for the Photon PUN classic client (not rebuilt): the small types the game's scripts use
// (rooms, room options, RPC targets, disconnect causes, the local player, the [PunRPC] attribute).
using System;

/// <summary>Marks a method that PhotonView.RPC may call.</summary>
[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute
{
}

/// <summary>A room as the relay reports it in the room list.</summary>
public class RoomInfo
{
    internal RoomInfo(string name, int playerCount, int maxPlayers)
    {
        Name = name;
        PlayerCount = playerCount;
        MaxPlayers = maxPlayers;
    }

    public string Name { get; private set; }

    /// <summary>The old lowercase spelling of Name.</summary>
    public string name { get { return Name; } }

    public int PlayerCount { get; internal set; }

    /// <summary>0 means no limit.</summary>
    public int MaxPlayers { get; internal set; }
}

/// <summary>The room this client is in (PhotonNetwork.room).</summary>
public class Room : RoomInfo
{
    internal Room(string name, int playerCount, int maxPlayers) : base(name, playerCount, maxPlayers)
    {
    }
}

public class RoomOptions
{
    /// <summary>0 means no limit.</summary>
    public byte MaxPlayers;

    /// <summary>Accepted and ignored: the relay drops a member as soon as its connection closes.</summary>
    public int PlayerTtl;
}

/// <summary>Accepted and ignored: the relay has a single lobby.</summary>
public class TypedLobby
{
}

public enum PhotonTargets
{
    All,
    Others,
    MasterClient,
    AllBuffered,
    OthersBuffered,
    AllViaServer,
    AllBufferedViaServer
}

public enum DisconnectCause
{
    /// <summary>The relay closed the connection.</summary>
    DisconnectByServerLogic,
    /// <summary>The connection failed while in use.</summary>
    Exception
}

public class PhotonPlayer
{
    /// <summary>Given by the relay when the connection is made; null before.</summary>
    public string UserId { get; internal set; }
}
