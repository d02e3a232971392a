using UnityEngine;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public static class LANParty {	//static class

	public const string ipRequestString="IPRequest";	//class was designed to run only in LAN, here we will send strings to identify requests or reply
	public const string ipReplyString="IPReply";		//this is reply string to signal it from server
	public static string log = string.Empty;
	static readonly object logLock = new object();		//the listener thread and the main thread both append to log
	/// <summary>
	/// Compared only against the exact lowercase strings "server" and "client".
	/// </summary>
	public static string peerType=string.Empty;			//variable to store peer type Server or Client
	public static string serverIPAddress=string.Empty;	//variable to store Server Address, client need it to make the connection
	public static string gameName=string.Empty;			//this will be universal game Instance name, server will listen only for request that matches this value
	public static string[] playerSlots;   		//array of strings to store names of connected players, we will add new names on connection request
	public static int playerNumber;				//an integer to store conected player number in inventory
	public static int possibleConnections=4;       	//how many players we are going want to accommodate into our game

	public static UdpClient client;				//onject of UdpClient, UdpClient listen and as well send informations via udp, see microsoft .net documentation for details
	public static IPEndPoint remoteEndPoint;		//another object for IpEndPoint, needed as we will Broadcast
	public static Thread receiveThread;				//we need another thread to listen
	public static int numConnections=0;				//lets initiate it with zero at first

	public static void End() 		//we are definitaly going to need end function to terminate broadcasting and receiving
	{
		// The thread is aborted before the client is closed, because a closed client makes Receive
		// throw on every pass of the endless loop.
		if (receiveThread!=null)		//we can abort only when it is not null
		{
			receiveThread.Abort();
			receiveThread=null;
		}
		//we will also close post channels
		if(client!=null)
		{
			client.Close();
			client=null;
		}	
	}
	
	public static void Init(string name, int desiredConnections)	//we will init static variables and thread here
	{
		gameName=name;
		
		possibleConnections=desiredConnections;
		numConnections=0;
		playerNumber=0;
		playerSlots=new string[possibleConnections];
		
		for(int i=0; i<possibleConnections; i++)
		{
			playerSlots[i]=string.Empty;
		}
		
		serverIPAddress=string.Empty;				//client will ask for server address when requested by player
		peerType=string.Empty;						//player will request to select server or client, we know it better later that time.
		
		remoteEndPoint = new IPEndPoint (IPAddress.Parse ("255.255.255.255"), 2300);	//255.255.255.255 is braodcasting address, even though the request will go to router, it will broadcast it to other systems
		// Binding port 2300 again fails while it is held, so End must run before a second Init.
		client = new UdpClient (2300);				//2300 is the port number, you can assign any port you are free and not used by system and any other programs running
		client.EnableBroadcast=true;

		receiveThread=new Thread(new ThreadStart(Listen));		//network calls are synchronus in nature, that means our main program thread will be halted intil data is transmitted.
		// A background thread does not keep the process alive on exit.
		receiveThread.IsBackground=true;						//as we need to transmit info, we cant afford it, lets listen in a separate thread

		receiveThread.Start();
		lock (logLock) log+="\nLANParty initialized...";
	}

	public static void Listen()							//lets start listening, 
	{

		while (true)
		{
			lock (logLock) log+="\nListening "+ gameName;
			try{
				IPEndPoint anyIP = new IPEndPoint (IPAddress.Any, 0);
				byte[] data = client.Receive (ref anyIP);
				string text = Encoding.UTF8.GetString (data);

				if (text==ipRequestString+gameName) //first if: we are sending a the IPRequestString with appended game name to identify this game instance, client trying to find the server.
				{
					// Every peer binds port 2300 and broadcasts there, so peers also receive their
					// own packets; the peerType checks keep a host from answering itself and a
					// client from acting on its own request.
					if(peerType=="server"&&numConnections<possibleConnections) 	//second if, we are receiving request from clients looking for server.. we must verify it is us, and we must able to accommodate a client && we will send the ip to that client if above condition were fulfilled
					{
						lock (logLock) log+="\nIPReply"+ gameName;

						// The reply goes to the broadcast address, not to the requester; clients
						// learn the host address from the sender of this packet.
						Broadcast(ipReplyString+gameName); 				//lets send our address, we will know our address once we receive request from client, that confirmation ipReplyString is very important
					} 
					
				}
				// Matches the reply text exactly, for example "IPReply" plus "MyGame" gives
				// "IPReplyMyGame".
				if(peerType=="client"&&text==ipReplyString+gameName) //third if, we are getting reply from server, also we are a peer client, lets store the ip in server address
				{
					lock (logLock) log+="\nIPReply"+ gameName;
					
					serverIPAddress=string.Empty;
					for(int i=0; i<(anyIP+string.Empty).Length; i++) //please ignore this hack, we dont need the port number that server is listening from which was Sent from Broadcast  :)
					{
		
						if((anyIP+string.Empty).Substring(i,1)!=":") serverIPAddress+=(anyIP+string.Empty).Substring(i,1); else break;
		
					}
					lock (logLock) log+="\nTry to connect to this ip address "+ serverIPAddress;
				}

			}
			catch(System.Exception err)							//in case of any error
			{
				Debug.Log(err);							//we would print the error

			}
			
		}
	}
	public static void Broadcast(string message)								//send data via udp, Exercise: You are free to dump any type of object in a byte array and send
	{
		byte[] bytes = Encoding.UTF8.GetBytes(message);
		client.Send(bytes, bytes.Length, remoteEndPoint);
		lock (logLock) log+="\nSent Data "+ message;

	}

}
