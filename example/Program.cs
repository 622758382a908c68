// The engine's part: builds the scene, runs a frame of 0.1 s at the start and after each line, and prints it.
using System;
using System.Linq;
using TMPro;
using Unity.Netcode;
using Unity.Netcode.Transports.UTP;
using UnityEngine;
using UnityEngine.UI;

GameObject player = new("Player"), link = new("PlayerLink");
player.AddComponent<PlayerController>();
player.AddComponent<Rigidbody>();
player.AddComponent<NetworkObject>();
// The name label sits on a child object, so each copy of the prefab gets its own label, printed
// before the Player's position.
new GameObject("Name", player).AddComponent<TextMeshProUGUI>();
link.AddComponent<PlayerLink>()._playerPrefab = player;
link.AddComponent<NetworkObject>();
GameObject.Scene.Clear(); // prefabs stay out of the scene

GameObject network = new("NetworkManager"), code = new("CodeDisplay"), names = new("NameManager"), menu = new("MainMenu"),
    joinScreen = new("JoinScreen");
// Starting a session spawns the link object, not the character; the character prefab goes to
// PlayerLink instead.
network.AddComponent<NetworkManager>().PlayerPrefab = link;
network.AddComponent<UnityTransport>();
new GameObject("RelayManager").AddComponent<RelayManager>()._menu = menu;
code.AddComponent<CodeDisplay>()._text = code.AddComponent<TextMeshProUGUI>();
names.AddComponent<NameManager>()._text = names.AddComponent<TextMeshProUGUI>();
MainMenu mainMenu = menu.AddComponent<MainMenu>();
mainMenu._createBtn = new GameObject("Create", menu).AddComponent<Button>();
mainMenu._joinBtn = new GameObject("Join", menu).AddComponent<Button>();
mainMenu._joinScreenObj = joinScreen;
joinScreen.AddComponent<JoinScreen>();
foreach (GameObject box in new[] { names, joinScreen })
{
    box.AddComponent<TMP_InputField>();
    box.AddComponent<Button>();
}
joinScreen.SetActive(false);
// Printing order: these screens when active, then every Player in the scene.
GameObject[] screens = { names, code, menu, joinScreen };

// A first frame before any input runs Awake and Start and prints the starting screen.
Frame();
for (string line; (line = Console.ReadLine()) != null; Frame())
{
    string[] words = line.Split(' ');
    switch (words[0])
    {
        // Both commands are four letters, so line[4..] is the rest of the line: "name  Bea" gives
        // "Bea" after trimming; an inactive box matches no case and the line is ignored.
        case "name" or "code" when (words[0] == "name" ? names : joinScreen) is { activeSelf: true } box:
            box.GetComponentInChildren<TMP_InputField>().text = line[4..].Trim();
            box.GetComponentInChildren<Button>().onClick.Invoke();
            break;
        case "create" or "join" when menu.activeSelf:
            (words[0] == "create" ? mainMenu._createBtn : mainMenu._joinBtn).onClick.Invoke();
            break;
        // "move 1 0 jump" sets both axes and jump; they last one frame, as Frame clears them after
        // running it.
        case "move" when words.Length > 2 && float.TryParse(words[1], out float h) && float.TryParse(words[2], out float v):
            (Input.Horizontal, Input.Vertical, Input.Space) = (h, v, line.EndsWith(" jump"));
            break;
    }
}

void Frame()
{
    GameObject.Frame(0.1f);
    (Input.Horizontal, Input.Vertical, Input.Space) = (0, 0, false);
    var shown = screens.Where(o => o.activeSelf).Concat(GameObject.Scene.Where(o => o.name == "Player"));
    // For each shown object its children's components come first, then its own: labels in quotes,
    // input fields in brackets, a character's position in parentheses.
    Console.WriteLine(string.Join(" | ", shown.Select(o => o.name + string.Concat(o.Children.Append(o).SelectMany(c => c.Components).Select(c => c switch
    {
        TextMeshProUGUI label => $" '{label.text}'",
        TMP_InputField field => $" [{field.text}]",
        PlayerController => $" {o.transform.position}",
        _ => "",
    })))));
}
