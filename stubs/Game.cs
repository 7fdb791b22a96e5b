// Stand-in for the game's own classes: round, items, belt bag, cruiser.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class StartOfRound : MonoBehaviour
{
    public static StartOfRound? Instance;
    public bool IsHost, IsServer;

    // Never inlined, so the plugin's patch always takes.
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ShipLeave() => Console.WriteLine("The ship leaves");
}

public class GrabbableObject : MonoBehaviour
{
    public bool isHeld, isInShipRoom, isInElevator;
    public MonoBehaviour? playerHeldBy;
}

public class BeltBagItem : GrabbableObject
{
    public List<GrabbableObject> objectsInBag = new();
    public BeltBagItem? insideAnotherBeltBag;

    public void RemoveObjectFromBag(int index)
    {
        // A bag taken out is no longer inside another.
        if (objectsInBag[index] is BeltBagItem bag) bag.insideAnotherBeltBag = null;
        objectsInBag.RemoveAt(index);
    }
}

public class VehicleController : MonoBehaviour
{
    public bool magnetedToShip;
}
