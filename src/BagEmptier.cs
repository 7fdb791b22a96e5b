using UnityEngine;

namespace EmptyBag;

internal static class BagEmptier
{
    // A bag counts as on the ship if it's flagged as in the ship room/elevator, or sits in a cruiser
    // that is magneted to the ship. Held bags (playerHeldBy) are never touched.
    private static bool IsInShip(BeltBagItem bag)
    {
        // A bag in a cruiser goes by the magnet flag alone; its room and elevator flags are not
        // consulted.
        var vehicle = bag.GetComponentInParent<VehicleController>();
        if (vehicle != null)
            return vehicle.magnetedToShip; // only when the cruiser is pulled onto the ship, not while driving outside
        return bag.isInShipRoom || bag.isInElevator;
    }

    internal static int EmptyBags(StartOfRound round)
    {
        int dropped = 0;
        var bags = Object.FindObjectsOfType<BeltBagItem>();
        foreach (var root in bags)
        {
            if (!IsInShip(root)) continue;
            // Nested bags are skipped here and emptied through their outer bag's queue, so no bag
            // is processed twice.
            if (root.insideAnotherBeltBag != null || root.isHeld || root.playerHeldBy != null) continue;

            Vector3 basePos = root.transform.position + Vector3.up * 0.2f;
            var queue = new System.Collections.Generic.Queue<BeltBagItem>();
            queue.Enqueue(root);

            int guard = 0;
            // Each loop is capped at 500 passes, so a bag that contains itself cannot loop
            // forever.
            while (queue.Count > 0 && guard++ < 500)
            {
                var bag = queue.Dequeue();
                if (bag == null || bag.objectsInBag == null) continue;

                int safety = 0;
                while (bag.objectsInBag.Count > 0 && safety++ < 500)
                {
                    var item = bag.objectsInBag[0];
                    if (item == null) { bag.objectsInBag.RemoveAt(0); continue; }

                    // Move it next to the bag before taking it out.
                    Vector2 jitter = Random.insideUnitCircle * 0.25f;
                    item.transform.position = basePos + new Vector3(jitter.x, 0f, jitter.y);
                    int before = bag.objectsInBag.Count;
                    bag.RemoveObjectFromBag(0);
                    // If the count did not shrink, the same front item would repeat, so this bag
                    // is left as it is.
                    if (bag.objectsInBag.Count >= before) break; // removal didn't take; stop on this bag
                    dropped++;
                    // Nested bags are dropped first, then emptied in turn, all spilling around the
                    // outer bag's position.
                    if (item is BeltBagItem nested) queue.Enqueue(nested);
                }
            }
        }
        EmptyBagPlugin.Log!.LogInfo($"Dropped {dropped} item(s) from unheld bags");
        return dropped;
    }
}
