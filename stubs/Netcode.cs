// Stand-in for Netcode for GameObjects and its transport: no traffic, each copy of the game is its own session.
using System;
using Unity.Netcode.Transports.UTP;
using Unity.Networking.Transport.Relay;
using Unity.Services.Relay.Models;
using UnityEngine;

namespace Unity.Netcode
{
    public class NetworkManager : MonoBehaviour
    {
        public static NetworkManager Singleton { get; private set; }

        public GameObject PlayerPrefab;
        public ulong LocalClientId;

        private void Awake() => Singleton = this;

        public bool StartHost() => Connect(0);
        public bool StartClient() => Connect(1);

        /// <summary>
        /// Both start calls spawn PlayerPrefab at once, id 0 for host and 1 for client, with
        /// nothing sent; Netcode's server spawns one per connected client.
        /// </summary>
        private bool Connect(ulong clientId)
        {
            if (GetComponent<UnityTransport>().RelayData == null) return false;
            LocalClientId = clientId;
            Instantiate(PlayerPrefab, Vector3.zero, Quaternion.identity).GetComponent<NetworkObject>().SpawnWithOwnership(clientId);
            return true;
        }
    }

    public class NetworkObject : MonoBehaviour
    {
        public ulong OwnerClientId;
        public void SpawnWithOwnership(ulong clientId) => OwnerClientId = clientId;
    }

    public class NetworkBehaviour : MonoBehaviour
    {
        public ulong OwnerClientId => GetComponent<NetworkObject>().OwnerClientId;
        public bool IsOwner => OwnerClientId == NetworkManager.Singleton.LocalClientId;

        public virtual void OnNetworkSpawn() { }
    }

    public enum NetworkVariableWritePermission { Server, Owner }

    /// <summary>
    /// writePerm is ignored and changes are not synced.
    /// </summary>
    public class NetworkVariable<T>(T value = default, NetworkVariableWritePermission writePerm = default)
    {
        public T Value = value;
    }

    public class ServerRpcAttribute : Attribute { public bool RequireOwnership = true; }
}

namespace Unity.Netcode.Transports.UTP
{
    public class UnityTransport : MonoBehaviour
    {
        public RelayServerData RelayData;
        public void SetRelayServerData(RelayServerData data) => RelayData = data;
    }
}

namespace Unity.Networking.Transport.Relay
{
    public class RelayServerData { public RelayServerData(Allocation allocation, string connectionType) { } }
}

namespace Unity.Collections
{
    public record struct FixedString32Bytes(string Value)
    {
        public static implicit operator FixedString32Bytes(string value) => new(value);
        public override string ToString() => Value;
    }
}
