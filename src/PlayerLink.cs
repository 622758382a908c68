/*
 * Per-client link: its owner asks the server to spawn a player prefab carrying the locally chosen
 * name, and the server spawns it, owned by this link's owner.
 */
using UnityEngine;
using Unity.Netcode;

public class PlayerLink : NetworkBehaviour
{
    public GameObject _playerPrefab;

    private bool _playerSpawned;

    private void Start()
    {
        if (!IsOwner) return;

        // The name comes from NameManager, so it must be set before this runs.
        SpawnPlayerServerRpc(NetworkManager.Singleton.LocalClientId, NameManager.Instance.GetName());
    }

    private void Update()
    {

    }

    public override void OnNetworkSpawn()
    {

    }

    [ServerRpc(RequireOwnership = false)]
    public void SpawnPlayerServerRpc(ulong clientId, string playerName)
    {
        print("Trying to spawn");

        // Any client may call, but requests for another client or repeat requests are ignored,
        // giving at most one player per link.
        if (_playerSpawned || clientId != OwnerClientId) return;
        _playerSpawned = true;

        GameObject player = Instantiate(_playerPrefab, transform.position, Quaternion.identity);

        player.GetComponent<PlayerController>().SetName(playerName);
        player.GetComponent<NetworkObject>().SpawnWithOwnership(OwnerClientId);
    }
}
