/*
 * Runs /empty. It needs an active round and a host caller unless AllowClients is on, then empties
 * the bags and prints the dropped count to chat.
 */
using ChatCommandAPI;
using ChatCommandAPI.Utils;

namespace EmptyBag;

public class EmptyCommand : Command
{
    public override string Name => "Empty bags";
    public override string Command => "empty";
    public override string Description => "Drops everything out of unheld belt bags in the ship";

    public override void Invoke(string args)
    {
        var round = StartOfRound.Instance;
        if (round == null)
            throw new CommandException("You need to be in a lobby");
        // Throwing here stops the command before any bag is touched.
        if (!round.IsHost && !EmptyBagPlugin.AllowClients!.Value)
            throw new CommandException("Only the host can use this (AllowClients is off)");

        int dropped = BagEmptier.EmptyBags(round);
        Chat.Print($"Dropped {dropped} item(s) from unheld bags");
    }
}
