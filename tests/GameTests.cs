/*
 * Runs the built game as a child process, feeding it command lines and checking the frame lines it
 * prints, and drives the stub scene in-process to check singletons and player spawning. The
 * in-process tests share the static scene, the NetworkManager singleton and the Input fields, so
 * test parallelization is turned off.
 */
using System;
using System.Diagnostics;
using System.Linq;
using TMPro;
using Unity.Netcode;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// All lines go in at once and input is closed, so the game exits at end of input; output holds
    /// one frame line per command plus the first, along with anything logged.
    /// </summary>
    private static string[] Run(params string[] lines)
    {
        Process game = Process.Start(new ProcessStartInfo("dotnet", AppContext.BaseDirectory + "Example.dll")
            { RedirectStandardInput = true, RedirectStandardOutput = true });
        game.StandardInput.Write(string.Join("\n", lines) + "\n");
        game.StandardInput.Close();
        return game.StandardOutput.ReadToEnd().Trim().Split('\n');
    }

    [Fact]
    public void HostingAndJoiningThroughTheRelay()
    {
        // Splitting on quotes puts the code at index 3: "NameManager 'Bea' [] | CodeDisplay
        // 'A1B2C3' | …" gives "NameManager ", "Bea", " [] | CodeDisplay ", "A1B2C3".
        string host = Run("name Bea", "create", "")[^1], code = host.Split('\'')[3];
        Assert.Matches(@"^NameManager 'Bea' \[] \| CodeDisplay '[0-9A-F]{6}' \| Player 'Bea' \(0.00, 1.00, 0.00\)$", host);
        Assert.EndsWith($"'Cy' [] | CodeDisplay '{code}' | Player 'Cy' (0.00, 1.00, 0.00)", Run("name Cy", "join", "code " + code, "")[^1]);
        string[] output = Run("join", "code NOPE00");
        Assert.Contains(output, line => line.Contains("RelayServiceException"));
        Assert.Equal("NameManager 'Player' [] | CodeDisplay '' | MainMenu", output[^1]);
    }

    [Fact]
    public void CharacterMovesAndJumpsOnlyFromGround()
    {
        // Frame i follows line i - 1: create at 1, moves at 2 to 6, jumps at 7 and 8; the 22 null
        // lines print as empty lines and add frames up to 30. The last 18 characters of each frame
        // are the position.
        string[] frames = Run(new[] { "create", "move 1 0", "move 1 0", "move 1 0", "move 1 0", "move 1 0", "move 0 0 jump", "move 0 0 jump" }.Concat(new string[22]).ToArray());
        Assert.Equal("(3.00, 1.00, 0.00) (3.00, 2.71, 0.00) (3.00, 1.00, 0.00)", string.Join(" ", new[] { 7, 9, 30 }.Select(i => frames[i][^18..])));
    }

    // An object with the parts that the scripts look for.
    private static T Add<T>() where T : UnityEngine.Component, new()
    {
        // Named after T, so the scene can be searched by type name.
        GameObject o = new(typeof(T).Name);
        o.AddComponent<Button>();
        o.AddComponent<TMP_InputField>();
        o.AddComponent<TextMeshProUGUI>();
        o.AddComponent<NetworkObject>();
        return o.AddComponent<T>();
    }

    [Fact]
    public void SecondSingletonsGiveWay()
    {
        GameObject.Scene.Clear();
        CodeDisplay code = Add<CodeDisplay>(), code2 = Add<CodeDisplay>();
        RelayManager relay = Add<RelayManager>(), relay2 = Add<RelayManager>();
        NameManager names = Add<NameManager>(), names2 = Add<NameManager>();
        names._text = names2._text = new TextMeshProUGUI();
        GameObject.Frame(0.1f);
        Assert.Equal((code, relay, names), (CodeDisplay.Instance, RelayManager.Instance, NameManager.Instance));
        Assert.Equal(new[] { code.gameObject, relay.gameObject, names.gameObject, names2.gameObject }, GameObject.Scene);
        Assert.Null(names2.GetComponent<NameManager>());
    }

    [Fact]
    public void PlayerLinkSpawnsOnceForItsOwnerWhoseCharacterOthersCannotMove()
    {
        PlayerLink link = Add<PlayerLink>();
        link._playerPrefab = Add<PlayerController>().gameObject;
        link.GetComponent<NetworkObject>().SpawnWithOwnership(1);
        GameObject.Scene.Clear();
        new GameObject("NetworkManager").AddComponent<NetworkManager>();
        // Only the first call for the link's owner, client 1, is expected to spawn: Single fails
        // on any other character, and the name must be Bea.
        link.SpawnPlayerServerRpc(0, "Ann");
        link.SpawnPlayerServerRpc(1, "Bea");
        link.SpawnPlayerServerRpc(1, "Cy");
        GameObject player = GameObject.Scene.Single(o => o.name == "PlayerController");
        player.transform.position = new Vector3(5, 1, 0);
        (Input.Horizontal, Input.Space) = (1, true);
        GameObject.Frame(0.1f);
        Assert.Equal((1ul, "Bea", 0f), (player.GetComponent<NetworkObject>().OwnerClientId, player.GetComponent<TextMeshProUGUI>().text, player.transform.position.x));
    }
}
