/*
 * Shows the relay join code in a text element, reached through a static instance set in Awake.
 */
using TMPro;
using UnityEngine;

public class CodeDisplay : MonoBehaviour
{
    private static CodeDisplay _instance;

    public static CodeDisplay Instance => _instance;

    public TextMeshProUGUI _text;

    public void Set(string code) => _text.text = code;
    private void Awake()
    {
        // A second copy destroys its whole GameObject, so the first stays the instance.
        if (_instance != null && _instance != this)
        {
            Destroy(gameObject);
            return;
        }
        _instance = this;
    }
}
