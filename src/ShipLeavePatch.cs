using HarmonyLib;

namespace EmptyBag;

// Experimental: the host empties unheld bags on the ship (cruiser included) right as they travel.
[HarmonyPatch(typeof(StartOfRound), "ShipLeave")]
internal static class ShipLeavePatch
{
    [HarmonyPriority(Priority.First)]
    private static void Prefix(StartOfRound __instance)
    {
        // Only the server does the emptying, so clients that also run this patch never drop items
        // themselves.
        if (!__instance.IsServer) return;
        // AutoEmpty is off by default, so take-off normally leaves bags untouched.
        if (!EmptyBagPlugin.AutoEmpty!.Value) return;
        BagEmptier.EmptyBags(__instance);
    }
}
