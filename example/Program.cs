// Example program that does the host's part: loads the plugin as BepInEx does, lays out bags as the game does.
using System;
using System.Reflection;
using EmptyBag;

var host = args is not ["client"];
var round = StartOfRound.Instance = new StartOfRound { IsHost = host, IsServer = host };
typeof(EmptyBagPlugin).GetMethod("Awake", BindingFlags.NonPublic | BindingFlags.Instance)!.Invoke(new EmptyBagPlugin(), null);

var ship = Fill(Fill(new BeltBagItem { isInShipRoom = true }));
ship.objectsInBag.Add(Fill(new BeltBagItem { insideAnotherBeltBag = ship }));
Fill(new BeltBagItem { isInShipRoom = true, isHeld = true });
Fill(new BeltBagItem()); // outside
Fill(new BeltBagItem { transform = { parent = new VehicleController { magnetedToShip = true }.transform } });

while (Console.ReadLine() is { } line)
    if (line == "leave") round.ShipLeave();
    else ChatCommandAPI.Command.Run(line);

static BeltBagItem Fill(BeltBagItem bag)
{
    bag.objectsInBag.Add(new GrabbableObject());
    return bag;
}
