using System;
using System.IO;
using GameNetcodeStuff;
using HarmonyLib;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;
using static ModsFixture;

/// <summary>
/// Being in this collection makes the fixture load and patch the plugins before any test here runs,
/// though no test reads it.
/// </summary>
[Collection("mods")]
public class PlayerJobs
{
    private static PlayerControllerB Player(bool walking = false)
    {
        var player = Make<PlayerControllerB>();
        player.isWalking = walking;
        return player;
    }

    [Fact]
    public void EmoteWhileWalking() => Assert.True(Player(walking: true).CheckConditionsForEmote());

    [Fact]
    public void DeadOrInteractingIsRefusedEvenWhileWalking()
    {
        var dead = Player(walking: true);
        dead.isPlayerDead = true;
        var interacting = Player(walking: true);
        interacting.inSpecialInteractAnimation = true;
        Assert.False(dead.CheckConditionsForEmote());
        Assert.False(interacting.CheckConditionsForEmote());
    }

    [Fact]
    public void CrouchingIsRefusedUntilTheConfigAllowsItAtTheNextStart()
    {
        var player = Player();
        player.isCrouching = true;
        Assert.False(player.CheckConditionsForEmote());

        string config = Path.Combine(AppContext.BaseDirectory, "BepInEx", "config", "EmoteWhileInMotion.cfg");
        // Save writes a bool as "False", so the search text must have that case; "true" still
        // parses, as bool parsing ignores case.
        File.WriteAllText(config, File.ReadAllText(config).Replace("EmoteWhileCrouching = False", "EmoteWhileCrouching = true"));
        // Only this owner's patches are removed, so the plugin created next does not patch these
        // methods a second time.
        new Harmony("EmoteWhileInMotion").UnpatchAll("EmoteWhileInMotion");
        try
        {
            // The new instance builds a new ConfigFile, which reads the edited file.
            new GameObject("Next start").AddComponent<EmoteWhileInMotion.Plugin>();
            Assert.True(player.CheckConditionsForEmote());
        }
        finally
        {
            // The entry is static and later tests see it, so it is put back even if the assert
            // fails.
            EmoteWhileInMotion.Plugin.EmoteWhileCrouching.Value = false;
        }
    }

    private static PlayerControllerB Emoting(bool owner, bool controlled)
    {
        var player = Player();
        player.IsOwner = owner;
        player.isPlayerControlled = controlled;
        player.performingEmote = true;
        // Nonzero, so the test can see the key reset it to 0.
        player.timeSinceStartingEmote = 2f;
        return player;
    }

    [Fact]
    public void DisableKeyStopsTheEmoteOncePerPress()
    {
        var player = Emoting(owner: true, controlled: true);
        var key = Keyboard.current["0"];
        key.Press();
        try
        {
            player.Update();
            Assert.False(player.performingEmote);
            Assert.Equal(0f, player.timeSinceStartingEmote);
            Assert.Equal(1, player.stopEmoteRpcsSent);

            player.performingEmote = true;
            // The key is still held, so this frame is not a new press and the emote is left on.
            player.Update();
            Assert.True(player.performingEmote);

            key.Release();
            player.Update();
            // Released for one frame and pressed again counts as a new press.
            key.Press();
            player.Update();
            Assert.False(player.performingEmote);
            Assert.Equal(2, player.stopEmoteRpcsSent);
        }
        finally
        {
            key.Release();
            // Runs a frame with the key up, so the next test's first press counts as new.
            player.Update();
        }
    }

    [Fact]
    public void DisableKeyLeavesCopiesThatAreNotOwnedOrControlled()
    {
        var copies = new[] { Emoting(owner: false, controlled: true), Emoting(owner: true, controlled: false) };
        Keyboard.current["0"].Press();
        try
        {
            foreach (var copy in copies)
            {
                copy.Update();
                Assert.True(copy.performingEmote);
                Assert.Equal(0, copy.stopEmoteRpcsSent);
            }
        }
        finally
        {
            Keyboard.current["0"].Release();
        }
    }

    [Fact]
    public void HitsFromOtherPlayersDoNoDamage()
    {
        var player = Player();
        // playerWhoHit 3 shows as "Player3"; without the patch the 30 damage would leave health at
        // 70.
        string log = Capture(() => player.DamagePlayerFromOtherClientServerRpc(30, Vector3.zero, 3));
        Assert.Equal(100, player.health);
        Assert.Contains("Player3 attempted to friendly fire", log);
    }

    private static Transform Teleport(bool isEntranceToBuilding, int entranceId)
    {
        // Awake sets GameNetworkManager.Instance, so each call replaces the player that
        // TeleportPlayer moves.
        Make<GameNetworkManager>().localPlayerController = Player();
        var entrance = Make<EntranceTeleport>();
        entrance.isEntranceToBuilding = isEntranceToBuilding;
        entrance.entranceId = entranceId;
        entrance.exitPoint = new GameObject("Exit").transform;
        // The exit point has no parent, so this is also its local position.
        entrance.exitPoint.position = new Vector3(5f, -20f, 8f);
        entrance.TeleportPlayer();
        return GameNetworkManager.Instance.localPlayerController.thisPlayerBody;
    }

    [Fact]
    public void EnteringThroughAFireExitFacesAway()
    {
        Transform body = Teleport(isEntranceToBuilding: true, entranceId: 1);
        Assert.Equal(new Vector3(5f, -20f, 8f), body.position);
        // A turn of 180 degrees about the vertical axis.
        Assert.Equal(new Vector3(0f, 180f, 0f), body.eulerAngles);
    }

    [Fact]
    public void MainEntranceAndGoingOutDoNotTurn()
    {
        Assert.Equal(Vector3.zero, Teleport(isEntranceToBuilding: true, entranceId: 0).eulerAngles);
        Assert.Equal(Vector3.zero, Teleport(isEntranceToBuilding: false, entranceId: 1).eulerAngles);
    }
}
