/*
 * Relay entry point: Start initializes Unity Services and signs in anonymously; CreateRelay then
 * allocates a relay, shows its join code and starts a host, while JoinRelay joins an allocation by
 * code and starts a client. Both paths put DTLS relay data on the transport before starting and,
 * on a relay service error, log it and show the menu again.
 */
using Unity.Netcode;
using Unity.Netcode.Transports.UTP;
using Unity.Networking.Transport.Relay;
using Unity.Services.Authentication;
using Unity.Services.Core;
using Unity.Services.Relay;
using Unity.Services.Relay.Models;
using UnityEngine;

public class RelayManager : MonoBehaviour
{
    private static RelayManager _instance;

    public static RelayManager Instance => _instance;
    public GameObject _menu;

    private void Awake()
    {
        // A duplicate destroys its GameObject and returns, leaving the first instance in place.
        if (_instance != null && _instance != this)
        {
            Destroy(gameObject);
            return;
        }
        _instance = this;
    }

    private async void Start()
    {
        await UnityServices.InitializeAsync();

        await AuthenticationService.Instance.SignInAnonymouslyAsync();
    }

    public async void CreateRelay()
    {
        try
        {
            // The argument 3 is the most connections the allocation accepts besides the host.
            Allocation allocation = await RelayService.Instance.CreateAllocationAsync(3);

            string joinCode = await RelayService.Instance.GetJoinCodeAsync(allocation.AllocationId);

            CodeDisplay.Instance.Set(joinCode);

            RelayServerData relayServerData = new RelayServerData(allocation, "dtls");

            // Relay data must be on the transport before StartHost so the host connects through
            // the relay.
            NetworkManager.Singleton.GetComponent<UnityTransport>().SetRelayServerData(relayServerData);
            NetworkManager.Singleton.StartHost();
        }
        catch (RelayServiceException e)
        {
            Debug.Log(e);
            _menu.SetActive(true);
        }
    }

    public async void JoinRelay( string joinCode)
    {
        try
        {
            JoinAllocation joinAllocation = await RelayService.Instance.JoinAllocationAsync(joinCode);

            // The client shows the code it joined with, the same one the host displays.
            CodeDisplay.Instance.Set(joinCode);

            RelayServerData relayServerData = new RelayServerData(joinAllocation, "dtls");

            NetworkManager.Singleton.GetComponent<UnityTransport>().SetRelayServerData(relayServerData);
            NetworkManager.Singleton.StartClient();
        }
        catch (RelayServiceException e)
        {
            Debug.Log(e);
            _menu.SetActive(true);
        }
    }
}
