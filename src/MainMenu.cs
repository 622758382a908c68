/*
 * Main menu wiring: Create starts a relay host and hides the menu; Join hides the menu and shows
 * the join panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
    public Button _createBtn, _joinBtn;
    public GameObject _joinScreenObj;
    private void Start()
    {
        // Reads RelayManager.Instance in Start, after that manager's Awake has set it.
        _createBtn.onClick.AddListener(RelayManager.Instance.CreateRelay);
        _createBtn.onClick.AddListener(() => gameObject.SetActive(false));
        _joinBtn.onClick.AddListener(() => gameObject.SetActive(false));
        _joinBtn.onClick.AddListener(() => _joinScreenObj.SetActive(true));
    }
}
