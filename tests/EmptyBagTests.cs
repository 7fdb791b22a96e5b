/*
 * Runs EmptyBagPlugin against the stubs: each test sets up a round and filled belt bags, then
 * types /empty through Command.Run or calls ShipLeave, and checks which bags emptied and what chat
 * printed. The tests share static state: the stub scene keeps every bag ever made,
 * StartOfRound.Instance is reassigned, and AllowClients and AutoEmpty stay on once a test sets
 * them.
 */
using System;
using System.IO;
using System.Reflection;
using ChatCommandAPI;
using Xunit;

namespace EmptyBag.Tests;

public class EmptyBagTests
{
    // Loaded once, as BepInEx does; a second Awake would patch twice.
    static EmptyBagTests() => typeof(EmptyBagPlugin)
        .GetMethod("Awake", BindingFlags.NonPublic | BindingFlags.Instance)!.Invoke(new EmptyBagPlugin(), null);

    // Bags of earlier tests are marked held, so they stay out of this round's counts.
    private static StartOfRound Round(bool host)
    {
        foreach (var old in UnityEngine.Object.FindObjectsOfType<BeltBagItem>()) old.isHeld = true;
        return StartOfRound.Instance = new StartOfRound { IsHost = host, IsServer = host };
    }

    private static BeltBagItem Fill(BeltBagItem bag)
    {
        bag.objectsInBag.Add(new GrabbableObject());
        return bag;
    }

    private static string Chat(string line)
    {
        var output = new StringWriter();
        // The stubs write chat to Console, so capturing it yields the command's reply.
        Console.SetOut(output);
        Command.Run(line);
        return output.ToString();
    }

    [Fact]
    public void EmptyDropsUnheldBagsOnTheShip()
    {
        Round(host: true);
        var room = Fill(new BeltBagItem { isInShipRoom = true });
        // This bag has no ship flag of its own, yet the test expects it emptied along with room.
        var nested = Fill(new BeltBagItem { insideAnotherBeltBag = room });
        // Room now holds three entries: its item, nested and a null. That makes six entries in the
        // four bags that empty, while the reply counts 5.
        room.objectsInBag.AddRange([nested, null!]);
        var elevator = Fill(new BeltBagItem { isInElevator = true });
        var magneted = Fill(new BeltBagItem { transform = { parent = new VehicleController { magnetedToShip = true }.transform } });
        var held = Fill(new BeltBagItem { isInShipRoom = true, isHeld = true });
        // This bag is in the ship room but parented to a vehicle that isn't magneted, and it must
        // stay full.
        var driving = Fill(new BeltBagItem { isInShipRoom = true, transform = { parent = new VehicleController().transform } });

        Assert.Contains("[Chat] Dropped 5 item(s)", Chat("/empty"));
        Assert.All(new[] { room, nested, elevator, magneted }, bag => Assert.Empty(bag.objectsInBag));
        Assert.Single(held.objectsInBag);
        Assert.Single(driving.objectsInBag);
    }

    [Fact]
    public void EmptyIsRefusedWithoutRoundAndForClientsUnlessAllowed()
    {
        StartOfRound.Instance = null;
        Assert.Contains("[Chat] You need to be in a lobby", Chat("/empty"));
        Round(host: false);
        var bag = Fill(new BeltBagItem { isInShipRoom = true });
        Assert.Contains("[Chat] Only the host can use this", Chat("/empty"));
        Assert.Single(bag.objectsInBag);
        EmptyBagPlugin.AllowClients!.Value = true;
        Assert.Contains("[Chat] Dropped 1 item(s)", Chat("/empty"));
    }

    [Fact]
    public void ShipLeaveEmptiesBagsOnTheServerWithAutoEmptyOn()
    {
        var server = Round(host: true);
        var bag = Fill(new BeltBagItem { isInShipRoom = true });
        server.ShipLeave();
        Assert.Single(bag.objectsInBag);
        EmptyBagPlugin.AutoEmpty!.Value = true;
        // Instance still points at the server round, so the bag staying full here means the called
        // round's own IsServer decides.
        new StartOfRound().ShipLeave(); // a client's
        Assert.Single(bag.objectsInBag);
        server.ShipLeave();
        Assert.Empty(bag.objectsInBag);
    }
}
