// Stand-in for Unity's netcode: network behaviours and objects on a single machine, with no network.
using UnityEngine;

namespace Unity.Netcode
{
    public class NetworkBehaviour : MonoBehaviour
    {
        /// <summary>Whether the local client owns this object; the host sets it.</summary>
        public bool IsOwner { get; set; }

        public bool IsServer => NetworkManager.Singleton.IsServer;

        public string __getTypeName() => GetType().Name;
    }

    /// <summary>Whether this machine is the server (the host); a client sets it false.</summary>
    public class NetworkManager
    {
        public static NetworkManager Singleton { get; } = new NetworkManager();

        public bool IsServer { get; set; } = true;
    }

    public class NetworkObject : MonoBehaviour
    {
        public bool IsSpawned { get; private set; }

        public void Spawn() => IsSpawned = true;

        public void Despawn(bool destroy = true)
        {
            if (!NetworkManager.Singleton.IsServer)
                throw new System.InvalidOperationException("Only the server can despawn objects");
            IsSpawned = false;
            if (destroy)
                Destroy(gameObject);
        }
    }

    public struct NetworkObjectReference
    {
        private readonly NetworkObject networkObject;

        public NetworkObjectReference(NetworkObject networkObject) => this.networkObject = networkObject;

        /// <summary>Succeeds only while the object is spawned.</summary>
        public bool TryGet(out NetworkObject networkObject)
        {
            networkObject = this.networkObject && this.networkObject.IsSpawned ? this.networkObject : null;
            return networkObject != null;
        }
    }
}
