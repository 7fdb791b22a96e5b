/*
 * Sets up the mod when BepInEx loads it. Awake stores the logger and binds the two config switches
 * into static fields, applies the assembly's Harmony patches, then creates the chat command. The
 * /empty command and the ship-leave prefix read these statics later, and they stay null until
 * Awake has run.
 */
using BepInEx;
using BepInEx.Configuration;
using BepInEx.Logging;
using HarmonyLib;

namespace EmptyBag;

// Dumps the contents of unheld belt bags out onto the ship floor.
// Manual: /empty. AutoEmpty: host empties on take-off.
[BepInPlugin("you.lethalcompany.emptybag", "EmptyBag", "1.0.0")]
[BepInDependency("baer1.ChatCommandAPI", BepInDependency.DependencyFlags.HardDependency)]
public class EmptyBagPlugin : BaseUnityPlugin
{
    internal static ManualLogSource? Log;
    internal static ConfigEntry<bool>? AutoEmpty;
    internal static ConfigEntry<bool>? AllowClients;

    private void Awake()
    {
        Log = Logger;
        AllowClients = Config.Bind("General", "AllowClients", false,
            "Allow non-host players to use /empty. When false, only the host can use it.");
        AutoEmpty = Config.Bind("Experimental", "AutoEmpty", false,
            "[EXPERIMENTAL - BUGGY] Automatically empty unheld belt bags in the ship (or a magneted Cruiser) " +
            "when the ship leaves the moon. Host only. The /empty command works either way.");
        // Patching here is what hooks ShipLeavePatch in, and AutoEmpty is checked inside that
        // prefix on each call, so changing the setting needs no re-patch.
        new Harmony("you.lethalcompany.emptybag").PatchAll();
        _ = new EmptyCommand();
        Log.LogInfo("EmptyBag loaded");
    }
}
