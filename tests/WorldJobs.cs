/*
 * Tests for world-side behaviour: the forest giant's eating tune and what happens when its sound
 * bundle is absent, the range rules for scan nodes, fire-exit ladders built per level, and which
 * lights lose their shadows. The ladder tests load a level scene, step the creator object by
 * sending `FixedUpdate` themselves, and in a finally block unload the scene and destroy what they
 * made, so later tests start without those objects. `Creator` finds or prompts the creator object
 * through a player update, and `ShipExterior` supplies the ship hierarchy that the ladder code
 * copies from.
 */
using System;
using System.IO;
using System.Linq;
using FireExitLadders.Plugin;
using GameNetcodeStuff;
using HarmonyLib;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static ModsFixture;

[Collection("mods")]
public class WorldJobs
{
    /// <summary>
    /// Runs the eating animation against a newly made player.
    /// </summary>
    private static void EatPlayer(ForestGiantAI giant) => giant.EatPlayerAnimation(Make<PlayerControllerB>());

    [Fact]
    public void GiantPlaysTheTuneWhileEating()
    {
        var giant = Make<ForestGiantAI>();
        giant.creatureVoice = new GameObject("Giant voice").AddComponent<AudioSource>();
        // The captured output must name the voice source and report that the tune plays.
        Assert.Contains("Giant voice plays tunes to listen to while being eaten", Capture(() => EatPlayer(giant)));
    }

    [Fact]
    public void WithoutTheBundleTheGiantIsNotPatched()
    {
        // The bundle file next to the test binaries is renamed so loading fails; the finally block
        // moves it back for the other tests.
        string bundle = Path.Combine(AppContext.BaseDirectory, "attackongiantsound");
        File.Move(bundle, bundle + ".away");
        try
        {
            // Adding the component attempts the load again.
            string log = Capture(() => new GameObject("Next start").AddComponent<AttackOnGiant.AttackOnGiantBase>());
            Assert.Contains("Failed to load audio assets!", log);
            // The eating method still has exactly one postfix, so the failed start adds none.
            Assert.Single(Harmony.GetPatchInfo(AccessTools.Method(typeof(ForestGiantAI), "EatPlayerAnimation")).Postfixes);
        }
        finally
        {
            File.Move(bundle + ".away", bundle);
        }
    }

    /// <summary>
    /// Places a node `distance` units along z from the player, with a valid range of 2 to 20;
    /// `noNode` passes null in place of the node.
    /// </summary>
    private static bool Scan(float distance, bool behindWall = true, bool noNode = false)
    {
        var player = Make<PlayerControllerB>();
        var node = Make<ScanNodeProperties>();
        node.minRange = 2;
        node.maxRange = 20;
        node.requiresLineOfSight = behindWall;
        node.transform.position = player.transform.position + new Vector3(0f, 0f, distance);
        return Make<HUDManager>().MeetsScanNodeRequirements(noNode ? null : node, player);
    }

    /// <summary>
    /// At 10 units a node that requires line of sight is still accepted.
    /// </summary>
    [Fact]
    public void NodesBehindWallsAreScannedWithinRange() => Assert.True(Scan(10f));

    [Fact]
    public void ScanRangeBoundsAreStrictAndANullNodeIsRefused()
    {
        // Both 2 and 20 are refused, so the range excludes its ends; 25 is beyond it, and a null
        // node is refused.
        Assert.False(Scan(2f, behindWall: false));
        Assert.False(Scan(20f, behindWall: false));
        Assert.False(Scan(25f, behindWall: false));
        Assert.False(Scan(10f, noNode: true));
    }

    /// <summary>
    /// Updating a player is what brings the creator into being; the test then looks it up by name.
    /// </summary>
    private static GameObject Creator()
    {
        Make<PlayerControllerB>().Update();
        return GameObject.Find("exitDoorLadderCreator");
    }

    /// <summary>
    /// Builds OutsideShipRoom/Ladder/LadderTrigger; the ladder test on Offense shows nothing is
    /// built until this exists.
    /// </summary>
    private static GameObject ShipExterior()
    {
        var ship = new GameObject("OutsideShipRoom");
        var ladder = new GameObject("Ladder");
        ladder.transform.SetParent(ship.transform);
        new GameObject("LadderTrigger").transform.SetParent(ladder.transform);
        return ship;
    }

    /// <summary>
    /// `SendMessage` calls `FixedUpdate` by name on the creator's components, stepping them without
    /// the engine loop.
    /// </summary>
    private static void Steps(GameObject creator, int count)
    {
        for (int i = 0; i < count; i++)
            creator.SendMessage("FixedUpdate");
    }

    /// <summary>
    /// One step after unloading lets the creator react to the level going away before the test
    /// objects are destroyed.
    /// </summary>
    private static void Leave(string level, GameObject creator, params GameObject[] objects)
    {
        SceneManager.UnloadSceneAsync(level);
        Steps(creator, 1);
        foreach (var obj in objects)
            UnityEngine.Object.Destroy(obj);
    }

    [Fact]
    public void LaddersWalkwayAndLightsAreBuiltAtRendsFireExit()
    {
        // The walkway and rail stand in for sources that are expected to be cloned into the level.
        GameObject creator = Creator(), ship = ShipExterior(), walkway = new GameObject("CatwalkShip"), rail = new GameObject("CatwalkRailLiningB");
        SceneManager.LoadScene("Level5Rend");
        try
        {
            Steps(creator, 2);
            // The first `RendExitLadders` entry sets the parent ladder's position, rotation and
            // trigger; each later entry matches one non-trigger child's local position, in order.
            LadderDetails[] ladders = FireExitMapDetails.RendExitLadders;
            Transform parent = GameObject.Find("PARENT LADDER").transform;
            Assert.Equal(ladders[0].position, parent.position);
            Assert.Equal(ladders[0].rotation, parent.eulerAngles);
            Transform trigger = parent.Find("MAIN LADDER TRIGGER");
            Assert.Equal(ladders[0].trigPos, trigger.localPosition);
            Assert.Equal(ladders[0].trigSca, trigger.localScale);
            var children = Enumerable.Range(0, parent.childCount).Select(parent.GetChild).Where(child => child != trigger).ToList();
            Assert.Equal(ladders.Skip(1).Select(ladder => ladder.position), children.Select(child => child.localPosition));
            // None of the extra ladders has children of its own.
            Assert.All(children, child => Assert.Equal(0, child.childCount));
            Assert.Equal(new Vector3(-73.6975f, -13.194f, -121.1399f), GameObject.Find("CatwalkShip(Clone)").transform.position);
            Assert.NotNull(GameObject.Find("CatwalkRailLiningB(Clone)"));
            // `FindObjectsOfTypeAll` also counts inactive objects; nine lights with this name are
            // expected.
            Assert.Equal(9, Resources.FindObjectsOfTypeAll<Light>().Count(light => light.name == "zenvirio.exitdoor LIGHT OBJECT"));
        }
        finally
        {
            Leave("Level5Rend", creator, ship, walkway, rail);
        }
    }

    [Fact]
    public void LaddersWaitForTheShipAndGoWhenTheLevelIsLeft()
    {
        GameObject creator = Creator(), ship = null;
        SceneManager.LoadScene("Level7Offense");
        try
        {
            // One step without the ship exterior builds nothing; once it exists, two steps give a
            // parent with 3 children.
            Steps(creator, 1);
            Assert.Null(GameObject.Find("PARENT LADDER"));
            ship = ShipExterior();
            Steps(creator, 2);
            Assert.Equal(3, GameObject.Find("PARENT LADDER").transform.childCount);

            // A single step after the unload removes both the parent and any ladder clones.
            SceneManager.UnloadSceneAsync("Level7Offense");
            Steps(creator, 1);
            Assert.Null(GameObject.Find("PARENT LADDER"));
            Assert.Null(GameObject.Find("Ladder(Clone)"));

            // With the ship still present, reloading rebuilds the ladders after one step.
            SceneManager.LoadScene("Level7Offense");
            Steps(creator, 1);
            Assert.NotNull(GameObject.Find("PARENT LADDER"));
        }
        finally
        {
            Leave("Level7Offense", creator, ship);
        }
    }

    [Fact]
    public void VowBuildsNothing()
    {
        GameObject creator = Creator(), ship = ShipExterior();
        SceneManager.LoadScene("Level3Vow");
        try
        {
            // Vow gets no ladders even with the ship present.
            Steps(creator, 2);
            Assert.Null(GameObject.Find("PARENT LADDER"));
        }
        finally
        {
            Leave("Level3Vow", creator, ship);
        }
    }

    [Fact]
    public void LadderCreatorIsMadeAgainAfterItIsDestroyed()
    {
        // After the first creator is destroyed a new one carrying `ladderMonoBehavior` appears,
        // and a further call returns that same object rather than a third.
        GameObject first = Creator();
        UnityEngine.Object.Destroy(first);
        GameObject second = Creator();
        Assert.NotSame(first, second);
        Assert.NotNull(second.GetComponent<ladderMonoBehavior>());
        Assert.Same(second, Creator());
    }

    /// <summary>
    /// Each name wraps the one before it, so ("Bulb", "FancyLamp") gives FancyLamp/Bulb/Light;
    /// every light starts with soft shadows.
    /// </summary>
    private static Light LightUnder(params string[] parents)
    {
        var light = new GameObject("Light").AddComponent<Light>();
        light.shadows = LightShadows.Soft;
        Transform child = light.transform;
        foreach (string parent in parents)
        {
            child.SetParent(new GameObject(parent).transform);
            child = child.parent;
        }
        return light;
    }

    [Fact]
    public void ListedPropsCastNoShadows()
    {
        // The names are matched both bare and with the "(Clone)" suffix.
        var lights = new[] { "FancyLamp", "FancyLamp(Clone)", "LungApparatusTurnedOff", "LungApparatusTurnedOff(Clone)" }.Select(prop => LightUnder(prop)).ToList();
        Make<StartOfRound>().Start();
        Assert.All(lights, light => Assert.Equal(LightShadows.None, light.shadows));
    }

    [Fact]
    public void OtherLightsKeepTheirShadows()
    {
        // A light in an unlisted parent, one whose listed name is two levels up, and one with no
        // parent all keep their shadows; so does a light created after `Start`, which shows the
        // change happens once, at start.
        var lights = new[] { LightUnder("Chair"), LightUnder("Bulb", "FancyLamp"), LightUnder() };
        Make<StartOfRound>().Start();
        var addedLater = LightUnder("FancyLamp");
        Assert.All(lights.Append(addedLater), light => Assert.Equal(LightShadows.Soft, light.shadows));
    }
}
