// Stand-in for the game's own classes: plain fields, singletons set in Awake, and the few behaviours
// that the mods' patches act on. Each patched method keeps a body and is never inlined.
using System.Runtime.CompilerServices;
using GameNetcodeStuff;
using Unity.Netcode;
using UnityEngine;
using UnityEngine.InputSystem;

namespace GameNetcodeStuff
{
    public class PlayerControllerB : NetworkBehaviour
    {
        public bool isPlayerControlled;
        public bool isPlayerDead;
        public bool isJumping;
        public bool isWalking;
        public bool isCrouching;
        public bool isGrabbingObjectAnimation;
        public bool isTypingChat;
        public bool inSpecialInteractAnimation;
        public bool performingEmote;
        public float timeSinceStartingEmote;
        public int health = 100;
        public Transform thisPlayerBody;
        /// <summary>How many times StopPerformingEmoteServerRpc was sent.</summary>
        public int stopEmoteRpcsSent;

        private void Awake() => thisPlayerBody = transform;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CheckConditionsForEmote() =>
            !(isJumping || isWalking || isCrouching || isGrabbingObjectAnimation || isTypingChat || isPlayerDead || inSpecialInteractAnimation);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Update()
        {
            if (isPlayerDead)
                performingEmote = false;
        }

        public void StopPerformingEmoteServerRpc() => stopEmoteRpcsSent++;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DamagePlayerFromOtherClientServerRpc(int damageAmount, Vector3 hitDirection, int playerWhoHit) => health -= damageAmount;

        /// <summary>Drops the thrown item.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ThrowObjectServerRpc(NetworkObjectReference grabbedObject, bool droppedInElevator, bool droppedInShipRoom)
        {
            if (grabbedObject.TryGet(out var networkObject))
                networkObject.GetComponent<GrabbableObject>().playerHeldBy = null;
        }
    }
}

public class StartMatchLever : NetworkBehaviour
{
    public InteractTrigger triggerScript;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Start()
    {
    }
}

public class InteractTrigger : NetworkBehaviour
{
    public bool holdInteraction;
}

public class TimeOfDay : NetworkBehaviour
{
    public static TimeOfDay Instance;

    public int profitQuota = 130;
    public int timesFulfilledQuota;
    public int quotaFulfilled;
    public int daysUntilDeadline = 3;
    /// <summary>What the quota display shows.</summary>
    public string profitQuotaText;

    private void Awake() => Instance = this;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetNewProfitQuota()
    {
        timesFulfilledQuota++;
        profitQuota += profitQuota / 2;
        daysUntilDeadline = 3;
        UpdateProfitQuotaCurrentTime();
    }

    public void UpdateProfitQuotaCurrentTime() => profitQuotaText = $"PROFIT QUOTA: {quotaFulfilled} / {profitQuota}";
}

public class Terminal : NetworkBehaviour
{
    public int groupCredits;
}

public class ScanNodeProperties : MonoBehaviour
{
    public int minRange;
    public int maxRange;
    public bool requiresLineOfSight;
}

public class HUDManager : NetworkBehaviour
{
    public static HUDManager Instance;

    public Terminal terminalScript;
    public string globalNotificationText;

    private void Awake() => Instance = this;

    public void DisplayGlobalNotification(string displayText) => globalNotificationText = displayText;

    /// <summary>A node that requires line of sight counts as behind a wall.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool MeetsScanNodeRequirements(ScanNodeProperties node, PlayerControllerB playerScript)
    {
        if (node == null)
            return false;
        float distance = Vector3.Distance(playerScript.transform.position, node.transform.position);
        return distance > node.minRange && distance < node.maxRange && !node.requiresLineOfSight;
    }
}

public class EndOfGameStats
{
    public int scrapValueCollected;
}

public class StartOfRound : NetworkBehaviour
{
    public static StartOfRound Instance;

    public EndOfGameStats gameStats = new EndOfGameStats();
    public bool localPlayerUsingController;

    private void Awake() => Instance = this;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Start()
    {
    }
}

public class Item
{
    public string itemName;
    public bool isScrap;
}

public class GrabbableObject : NetworkBehaviour
{
    public Item itemProperties;
    public int scrapValue;
    public PlayerControllerB playerHeldBy;
}

public class GiftBoxItem : GrabbableObject
{
}

public class EnemyAI : NetworkBehaviour
{
    public AudioSource creatureVoice;
}

public class ForestGiantAI : EnemyAI
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void EatPlayerAnimation(PlayerControllerB playerBeingEaten) => playerBeingEaten.isPlayerDead = true;
}

public class GameNetworkManager : MonoBehaviour
{
    public static GameNetworkManager Instance;

    public PlayerControllerB localPlayerController;

    private void Awake() => Instance = this;
}

public class EntranceTeleport : NetworkBehaviour
{
    public bool isEntranceToBuilding;
    public int entranceId;
    public Transform exitPoint;

    /// <summary>Moves the local player's body to the exit point.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void TeleportPlayer() =>
        GameNetworkManager.Instance.localPlayerController.thisPlayerBody.position = exitPoint.position;
}

public class IngamePlayerSettings : MonoBehaviour
{
    public static IngamePlayerSettings Instance;

    public PlayerInput playerInput = new PlayerInput();

    private void Awake() => Instance = this;
}

public class PlayerActions
{
    public MovementActions Movement { get; } = new MovementActions();

    public class MovementActions
    {
        public InputAction ActivateItem { get; } = new InputAction();
    }
}

public class ShipBuildModeManager : NetworkBehaviour
{
    public Transform ghostObject;
    private PlayerActions playerActions = new PlayerActions();

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Update()
    {
    }
}
