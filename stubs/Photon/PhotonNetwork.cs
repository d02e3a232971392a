// Stand-in for the Photon PUN classic client (not rebuilt): PhotonNetwork, connected to the relay
// stand-in (stubs/Servers/PhotonRelay.cs) at the PHOTON_RELAY setting (host:port, default 127.0.0.1:5055).
// Callbacks (OnJoinedLobby, OnJoinedRoom, OnPhotonJoinRoomFailed, OnConnectionFail) and incoming RPCs
// run on the main thread, from the Update of a hidden DontDestroyOnLoad object.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;
using Photon;
using UnityEngine;

public static class PhotonNetwork
{
    // The current connection (connecting, connected or lost); null when never connected or after Disconnect.
    private static volatile RelayConnection connection;
    private static GameObject handlerObject;
    private static RoomInfo[] roomList = new RoomInfo[0];
    // Id of the create/join request awaiting the relay's answer; 0 when none.
    private static int pendingRequest;
    private static int lastRequest;

    public static bool autoJoinLobby { get; set; } = true;

    public static bool connected
    {
        get
        {
            RelayConnection c = connection;
            return c != null && c.Welcomed && !c.Closed;
        }
    }

    /// <summary>This client; its UserId is given by the relay.</summary>
    public static PhotonPlayer player { get; } = new PhotonPlayer();

    /// <summary>The room this client is in; null outside a room.</summary>
    public static Room room { get; private set; }

    /// <summary>
    /// Connects to the relay at the PHOTON_RELAY setting. Does nothing while connected or connecting.
    /// </summary>
    public static bool ConnectUsingSettings(string gameVersion)
    {
        RelayConnection current = connection;
        if (current != null && !current.Closed)
            return false;

        string address = Environment.GetEnvironmentVariable("PHOTON_RELAY");
        if (string.IsNullOrEmpty(address))
            address = "127.0.0.1:5055";
        int colon = address.LastIndexOf(':');
        int port;
        if (colon <= 0 || !int.TryParse(address.Substring(colon + 1), out port))
        {
            Debug.Log("PhotonNetwork: PHOTON_RELAY is not host:port: " + address);
            return false;
        }

        if (handlerObject == null)
        {
            handlerObject = new GameObject("PhotonHandler");
            handlerObject.AddComponent<PhotonHandler>();
            UnityEngine.Object.DontDestroyOnLoad(handlerObject);
        }

        room = null;
        pendingRequest = 0;
        roomList = new RoomInfo[0];
        connection = new RelayConnection(address.Substring(0, colon), port);
        connection.Start();
        return true;
    }

    /// <summary>Closes the connection (no OnConnectionFail follows).</summary>
    public static void Disconnect()
    {
        RelayConnection current = connection;
        connection = null;
        if (current != null)
            current.Close();
        room = null;
        pendingRequest = 0;
        roomList = new RoomInfo[0];
    }

    public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
    {
        if (!CanEnterRoom("CreateRoom", roomName))
            return false;
        pendingRequest = ++lastRequest;
        connection.Send(new JObject
        {
            ["op"] = "create",
            ["req"] = pendingRequest,
            ["room"] = roomName,
            ["max"] = roomOptions == null ? 0 : (int)roomOptions.MaxPlayers
        });
        return true;
    }

    public static bool JoinRoom(string roomName)
    {
        if (!CanEnterRoom("JoinRoom", roomName))
            return false;
        pendingRequest = ++lastRequest;
        connection.Send(new JObject { ["op"] = "join", ["req"] = pendingRequest, ["room"] = roomName });
        return true;
    }

    /// <summary>Leaves the room (or abandons a create/join on its way); room is null at once.</summary>
    public static bool LeaveRoom()
    {
        if (room == null && pendingRequest == 0)
            return false;
        if (connected)
            connection.Send(new JObject { ["op"] = "leave" });
        room = null;
        pendingRequest = 0;
        return true;
    }

    /// <summary>The relay has a single lobby and keeps sending its room list; nothing to leave.</summary>
    public static bool LeaveLobby()
    {
        return connected;
    }

    /// <summary>Every room that exists, as last reported by the relay; empty when not connected.</summary>
    public static RoomInfo[] GetRoomList()
    {
        if (!connected)
            return new RoomInfo[0];
        return (RoomInfo[])roomList.Clone();
    }

    private static bool CanEnterRoom(string operation, string roomName)
    {
        string refusal = null;
        if (!connected)
            refusal = "not connected";
        else if (room != null)
            refusal = "already in room " + room.Name;
        else if (pendingRequest != 0)
            refusal = "already joining or creating a room";
        else if (string.IsNullOrEmpty(roomName))
            refusal = "no room name";
        if (refusal == null)
            return true;
        Debug.Log("PhotonNetwork." + operation + "(" + roomName + ") refused: " + refusal);
        return false;
    }

    // ---- RPCs ----

    internal static void SendRpc(PhotonView view, string methodName, object[] args)
    {
        // Sent before running here, so that RPCs sent by this method reach the others after it.
        if (room != null && connected)
        {
            JArray wireArgs = Wire.EncodeArgs(args, methodName);
            if (wireArgs != null)
            {
                connection.Send(new JObject
                {
                    ["op"] = "rpc",
                    ["view"] = view.viewID,
                    ["method"] = methodName,
                    ["args"] = wireArgs
                });
            }
        }
        ExecuteRpc(view, methodName, args);
    }

    private static void ExecuteRpc(PhotonView view, string methodName, object[] args)
    {
        bool found = false;
        foreach (MonoBehaviour behaviour in view.gameObject.GetComponents<MonoBehaviour>())
        {
            if (behaviour == null)
                continue;
            MethodInfo method = FindMethod(behaviour.GetType(), methodName, m => m.IsDefined(typeof(PunRPC), true) && ArgumentsFit(m, args));
            if (method == null)
                continue;
            found = true;
            Invoke(method, behaviour, args);
        }
        if (!found)
        {
            string types = string.Join(", ", args.Select(a => a == null ? "null" : a.GetType().Name).ToArray());
            Debug.Log("PhotonView.RPC: no [PunRPC] method " + methodName + "(" + types + ") on " + view.gameObject.name + " (viewID " + view.viewID + ")");
        }
    }

    private static bool ArgumentsFit(MethodInfo method, object[] args)
    {
        ParameterInfo[] parameters = method.GetParameters();
        if (parameters.Length != args.Length)
            return false;
        for (int i = 0; i < args.Length; i++)
        {
            Type type = parameters[i].ParameterType;
            if (args[i] == null ? type.IsValueType && Nullable.GetUnderlyingType(type) == null : !type.IsInstanceOfType(args[i]))
                return false;
        }
        return true;
    }

    // ---- incoming messages (main thread) ----

    internal static void DispatchIncoming()
    {
        RelayConnection.Incoming item;
        while (RelayConnection.Queue.TryDequeue(out item))
        {
            if (item.Connection != connection)
                continue; // from a connection closed since
            try
            {
                Handle(item.Message);
            }
            catch (Exception e)
            {
                Debug.Log("PhotonNetwork: bad message from the relay: " + e);
            }
        }
    }

    private static void Handle(JObject message)
    {
        switch ((string)message["op"])
        {
            case "welcome":
                if (autoJoinLobby)
                    SendCallback("OnJoinedLobby", new Type[0], new object[0]);
                break;

            case "rooms":
                roomList = ((JArray)message["rooms"]).Select(r => new RoomInfo((string)r["name"])).ToArray();
                break;

            case "joined":
                if ((int)message["req"] != pendingRequest)
                    break; // answer to a request abandoned by LeaveRoom
                pendingRequest = 0;
                room = new Room((string)message["room"]);
                SendCallback("OnJoinedRoom", new Type[0], new object[0]);
                break;

            case "failed":
                if ((int)message["req"] != pendingRequest)
                    break;
                pendingRequest = 0;
                Debug.Log("PhotonNetwork: " + (string)message["what"] + " of room " + (string)message["room"] + " failed: " + (string)message["msg"]);
                if ((string)message["what"] == "join")
                {
                    object[] codeAndMsg = { (short)(int)message["code"], (string)message["msg"] };
                    SendCallback("OnPhotonJoinRoomFailed", new[] { typeof(object[]) }, new object[] { codeAndMsg });
                }
                break;

            case "rpc":
                if (room == null || room.Name != (string)message["room"])
                    break; // sent to a room this client has left
                ReceiveRpc((int)message["view"], (string)message["method"], Wire.DecodeArgs((JArray)message["args"]));
                break;

            case "connectFailed":
                Debug.Log("PhotonNetwork: cannot connect to the relay: " + (string)message["error"]);
                break;

            case "lost":
                room = null;
                pendingRequest = 0;
                roomList = new RoomInfo[0];
                Debug.Log("PhotonNetwork: connection to the relay lost");
                SendCallback("OnConnectionFail", new[] { typeof(DisconnectCause) }, new object[] { DisconnectCause.DisconnectByServerLogic });
                break;
        }
    }

    private static void ReceiveRpc(int viewID, string methodName, object[] args)
    {
        // The view with that id: an active one first, else one on an inactive object.
        var views = new List<PhotonView>();
        foreach (GameObject root in PlayerHost.RootObjects.ToArray())
            Collect(root, false, views);
        PhotonView view = views.FirstOrDefault(v => v != null && v.viewID == viewID && v.gameObject.activeInHierarchy)
            ?? views.FirstOrDefault(v => v != null && v.viewID == viewID);
        if (view == null)
        {
            Debug.Log("PhotonNetwork: RPC " + methodName + " for viewID " + viewID + ", but no PhotonView has that id");
            return;
        }
        ExecuteRpc(view, methodName, args);
    }

    // ---- callbacks ----

    /// <summary>
    /// Calls the method of that name, with exactly these parameter types, on every MonoBehaviour of the
    /// active objects.
    /// </summary>
    private static void SendCallback(string name, Type[] parameterTypes, object[] args)
    {
        var receivers = new List<MonoBehaviour>();
        foreach (GameObject root in PlayerHost.RootObjects.ToArray())
            Collect(root, true, receivers);
        foreach (MonoBehaviour behaviour in receivers)
        {
            if (behaviour == null)
                continue;
            MethodInfo method = FindMethod(behaviour.GetType(), name,
                m => m.GetParameters().Select(p => p.ParameterType).SequenceEqual(parameterTypes));
            if (method != null)
                Invoke(method, behaviour, args);
        }
    }

    private static void Collect<T>(GameObject gameObject, bool activeOnly, List<T> into) where T : Component
    {
        if (gameObject == null || (activeOnly && !gameObject.activeInHierarchy))
            return;
        into.AddRange(gameObject.GetComponents<T>());
        Transform transform = gameObject.transform;
        for (int i = 0; i < transform.childCount; i++)
            Collect(transform.GetChild(i).gameObject, activeOnly, into);
    }

    /// <summary>The most derived method of that name (any visibility) that passes the test.</summary>
    private static MethodInfo FindMethod(Type type, string name, Func<MethodInfo, bool> test)
    {
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        for (Type t = type; t != null; t = t.BaseType)
        {
            foreach (MethodInfo method in t.GetMethods(flags))
            {
                if (method.Name == name && test(method))
                    return method;
            }
        }
        return null;
    }

    private static void Invoke(MethodInfo method, MonoBehaviour target, object[] args)
    {
        try
        {
            method.Invoke(method.IsStatic ? null : target, args);
        }
        catch (TargetInvocationException e)
        {
            Debug.Log(target.GetType().Name + "." + method.Name + " threw: " + e.InnerException);
        }
    }
}
