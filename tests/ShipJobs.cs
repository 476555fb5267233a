/*
 * Tests that drive game components and check the behaviour seen from them: the ship lever, when a
 * new profit quota is set, selling scrap thrown into the ship, and turning furniture in build
 * mode. Most tests go through the static instances `HUDManager.Instance`, `StartOfRound.Instance`
 * and `TimeOfDay.Instance`, so `Ship` or `BuildMode` has to create those objects before the action
 * under test runs. One test sets `NetworkManager.Singleton.IsServer` to false and restores it in a
 * finally block, so the next test still runs as the server.
 */
using GameNetcodeStuff;
using HarmonyLib;
using Unity.Netcode;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;
using static ModsFixture;

/// <summary>
/// Tests in the same xUnit collection never run in parallel with each other, which matters here
/// because they share singletons and network state.
/// </summary>
[Collection("mods")]
public class ShipJobs
{
    [Fact]
    public void LeverTakesOnePress()
    {
        // `Start` is expected to clear the hold flag that was set just before it runs, so a single
        // press is enough to pull the lever.
        var lever = Make<StartMatchLever>();
        lever.triggerScript = Make<InteractTrigger>();
        lever.triggerScript.holdInteraction = true;
        lever.Start();
        Assert.False(lever.triggerScript.holdInteraction);
    }

    [Fact]
    public void NewQuotaIsSetAtTheDeadline()
    {
        var time = Make<TimeOfDay>();
        // With zero days left the quota rises above its starting value of 130 and the fulfilled
        // counter goes from 0 to 1.
        time.daysUntilDeadline = 0;
        time.SetNewProfitQuota();
        Assert.True(time.profitQuota > 130);
        Assert.Equal(1, time.timesFulfilledQuota);
    }

    [Fact]
    public void QuotaIsKeptWhileDaysRemain()
    {
        var time = Make<TimeOfDay>();
        // With one day left, quota, counter and remaining days all stay as they were.
        time.daysUntilDeadline = 1;
        time.SetNewProfitQuota();
        Assert.Equal(130, time.profitQuota);
        Assert.Equal(0, time.timesFulfilledQuota);
        Assert.Equal(1, time.daysUntilDeadline);
    }

    /// <summary>
    /// Creates the HUD with a terminal, which holds `groupCredits`, plus the round and time objects
    /// that a sale updates.
    /// </summary>
    private static void Ship()
    {
        Make<HUDManager>().terminalScript = Make<Terminal>();
        Make<StartOfRound>();
        Make<TimeOfDay>();
    }

    /// <summary>
    /// Builds an item on its own network object, optionally spawns it, and throws it through the
    /// held-by player's server RPC; the item is returned so callers can check whether it was
    /// destroyed.
    /// </summary>
    private static GrabbableObject Thrown<T>(bool isScrap, int value, bool intoShipRoom, bool spawned = true) where T : GrabbableObject
    {
        var obj = new GameObject("Item");
        var networkObject = obj.AddComponent<NetworkObject>();
        if (spawned)
            networkObject.Spawn();
        var item = obj.AddComponent<T>();
        item.itemProperties = new Item { itemName = "Brass bell", isScrap = isScrap };
        item.scrapValue = value;
        item.playerHeldBy = Make<PlayerControllerB>();
        // The same `intoShipRoom` flag goes into both boolean arguments of the RPC.
        item.playerHeldBy.ThrowObjectServerRpc(new NetworkObjectReference(networkObject), intoShipRoom, intoShipRoom);
        return item;
    }

    [Fact]
    public void ScrapThrownIntoTheShipIsSold()
    {
        Ship();
        // One scrap item worth 48 adds 48 each to the credits, the collected-scrap statistic and
        // the fulfilled quota, and the quota text then reads 48 of 130.
        var item = Thrown<GrabbableObject>(isScrap: true, value: 48, intoShipRoom: true);
        Assert.Equal("Brass bell sold for 48 scrap", HUDManager.Instance.globalNotificationText);
        Assert.Equal(48, HUDManager.Instance.terminalScript.groupCredits);
        Assert.Equal(48, StartOfRound.Instance.gameStats.scrapValueCollected);
        Assert.Equal(48, TimeOfDay.Instance.quotaFulfilled);
        Assert.Equal("PROFIT QUOTA: 48 / 130", TimeOfDay.Instance.profitQuotaText);
        // Unity's bool conversion on a destroyed object is false, so this checks that the item was
        // removed, and the next line checks that its network reference no longer resolves.
        Assert.False(item.gameObject);
        Assert.False(new NetworkObjectReference(item.GetComponent<NetworkObject>()).TryGet(out _));

        // As a client, the same throw leaves credits at the 48 from the server sale above and the
        // item still exists.
        NetworkManager.Singleton.IsServer = false;
        try
        {
            var onClient = Thrown<GrabbableObject>(isScrap: true, value: 48, intoShipRoom: true);
            Assert.Equal(48, HUDManager.Instance.terminalScript.groupCredits);
            Assert.True(onClient.gameObject);
        }
        finally { NetworkManager.Singleton.IsServer = true; }
    }

    [Fact]
    public void GiftsWorthlessItemsDropsOutsideAndUnspawnedItemsAreNotSold()
    {
        Ship();
        // Five throws, each differing by one property from the sold case: a gift box, a non-scrap
        // item, a zero value, a landing outside the ship room and an unspawned network object.
        var kept = new[]
        {
            Thrown<GiftBoxItem>(isScrap: true, value: 48, intoShipRoom: true),
            Thrown<GrabbableObject>(isScrap: false, value: 48, intoShipRoom: true),
            Thrown<GrabbableObject>(isScrap: true, value: 0, intoShipRoom: true),
            Thrown<GrabbableObject>(isScrap: true, value: 48, intoShipRoom: false),
            Thrown<GrabbableObject>(isScrap: true, value: 48, intoShipRoom: true, spawned: false),
        };
        // None of the five earns credits or raises a notification.
        Assert.Equal(0, HUDManager.Instance.terminalScript.groupCredits);
        Assert.Null(HUDManager.Instance.globalNotificationText);
        Assert.All(kept, item => Assert.True(item.gameObject));
    }

    /// <summary>
    /// Sets up build mode with a ghost tilted on x and z, so the tests can check that only the y
    /// angle changes.
    /// </summary>
    private static (ShipBuildModeManager, Transform ghost) BuildMode(float y)
    {
        Make<IngamePlayerSettings>();
        Make<StartOfRound>();
        var buildMode = Make<ShipBuildModeManager>();
        buildMode.ghostObject = new GameObject("Ghost").transform;
        buildMode.ghostObject.eulerAngles = new Vector3(10f, y, 20f);
        return (buildMode, buildMode.ghostObject);
    }

    [Fact]
    public void ReleasingActivateItemTurnsFurnitureOneStep()
    {
        // While the action is held, two updates leave the ghost unchanged; after release the y
        // angle goes from 100 to 135 and x and z stay at 10 and 20.
        var (buildMode, ghost) = BuildMode(100f);
        InputAction activate = IngamePlayerSettings.Instance.playerInput.actions.FindAction("ActivateItem");
        activate.Press();
        buildMode.Update();
        buildMode.Update();
        Assert.Equal(new Vector3(10f, 100f, 20f), ghost.eulerAngles);
        activate.Release();
        buildMode.Update();
        buildMode.Update();
        Assert.Equal(new Vector3(10f, 135f, 20f), ghost.eulerAngles);
    }

    [Fact]
    public void ControllerActionCountsOnlyWhileAControllerIsUsed()
    {
        var (buildMode, ghost) = BuildMode(0f);
        // `Traverse` reads the manager's private `playerActions` field, so this test presses that
        // instance's action rather than the one found through the player settings.
        InputAction activate = Traverse.Create(buildMode).Field<PlayerActions>("playerActions").Value.Movement.ActivateItem;
        // One press without a controller and one with a controller; the final y of 45 from 0 is a
        // single step, so only the controller round turned the ghost.
        foreach (bool usingController in new[] { false, true })
        {
            StartOfRound.Instance.localPlayerUsingController = usingController;
            activate.Press();
            buildMode.Update();
            activate.Release();
            buildMode.Update();
        }
        Assert.Equal(45f, ghost.eulerAngles.y);
    }
}
