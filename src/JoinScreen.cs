/*
 * Join panel: its button starts joining a relay with the typed code, then hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class JoinScreen : MonoBehaviour
{
    public Button _button;
    public TMP_InputField _inputField;

    private void Awake()
    {
        _button = GetComponentInChildren<Button>();
        _inputField = GetComponentInChildren<TMP_InputField>();

        // Listeners run in the order added, so the join begins before the panel hides.
        _button.onClick.AddListener(() => RelayManager.Instance.JoinRelay(_inputField.text));
        _button.onClick.AddListener(() => gameObject.SetActive(false));
    }
}
