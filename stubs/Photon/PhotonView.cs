// Stand-in for the Photon PUN classic client (not rebuilt): PhotonView, through which a script sends RPCs.
using UnityEngine;

/// <summary>
/// Views are matched across clients by viewID, which the scene gives them.
/// </summary>
public class PhotonView : MonoBehaviour
{
    public int viewID;

    /// <summary>
    /// Calls the [PunRPC] method named methodName on the components of this view's GameObject:
    /// here at once and, when in a room, on the other members' view with the same viewID (the
    /// target is always All). A null parameters array means no arguments.
    /// </summary>
    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        PhotonNetwork.SendRpc(this, methodName, parameters ?? new object[0]);
    }
}
