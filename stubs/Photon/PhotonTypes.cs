// Stand-in for the Photon PUN classic client (not rebuilt): the small types the game's scripts use
// (rooms, room options, the RPC target, the disconnect cause, the local player, the [PunRPC] attribute).
using System;

/// <summary>Marks a method that PhotonView.RPC may call.</summary>
[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute
{
}

/// <summary>A room as the relay reports it in the room list.</summary>
public class RoomInfo
{
    internal RoomInfo(string name)
    {
        Name = name;
    }

    public string Name { get; private set; }

    /// <summary>The old lowercase spelling of Name.</summary>
    public string name { get { return Name; } }
}

/// <summary>The room this client is in (PhotonNetwork.room).</summary>
public class Room : RoomInfo
{
    internal Room(string name) : base(name)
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
    All
}

public enum DisconnectCause
{
    /// <summary>The relay closed the connection.</summary>
    DisconnectByServerLogic
}

public class PhotonPlayer
{
    /// <summary>Given by the relay when the connection is made; null before.</summary>
    public string UserId { get; internal set; }
}
