/*
 * Holds the local player's display name: the button copies the input field's text into the name
 * and the label, then clears the field, and GetName returns the latest value.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class NameManager : MonoBehaviour
{
    
    public Button _button;
    public TMP_InputField _inputField;
    public TextMeshProUGUI _text;

    public static NameManager Instance { get; private set; }

    private string _name;

    private string _defaultName = "Player";

    private void Awake()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(this);
        }
        else
        {
            Instance = this;
        }

        _button = GetComponentInChildren<Button>();
        _inputField = GetComponentInChildren<TMP_InputField>();

        // Seeding the field and applying it once gives the name "Player" even if the button is
        // never pressed.
        _inputField.text = _defaultName;

        UpdateName();

        _button.onClick.AddListener(UpdateName);
    }

    private void UpdateName()
    {
        // Pressing with an empty field sets the name to an empty string.
        _name = _inputField.text;
        _text.text = _name;
        _inputField.text = "";
    }

    public string GetName() => _name;
}
