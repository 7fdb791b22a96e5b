// Stand-in for ChatCommandAPI: commands, Command.Run for typed lines, chat.
using System;
using System.Collections.Generic;
using ChatCommandAPI.Utils;

namespace ChatCommandAPI
{
    // C# forbids a member named like its class (CS0542), so Command's word sits on this base.
    public abstract class CommandBase
    {
        public abstract string Command { get; }
    }

    public abstract class Command : CommandBase
    {
        private static readonly Dictionary<string, Command> Commands = new();

        protected Command() => Commands[this.Command] = this;

        public abstract string Name { get; }
        public abstract string Description { get; }
        public abstract void Invoke(string args);

        public static void Run(string line)
        {
            var words = line.Split(' ', 2);
            try
            {
                if (line.StartsWith('/') && Commands.TryGetValue(words[0][1..], out var command))
                    command.Invoke(words.Length > 1 ? words[1] : "");
                else
                    Chat.Print(line);
            }
            catch (CommandException e)
            {
                Chat.Print(e.Message);
            }
        }
    }

    public class CommandException(string message) : Exception(message);
}

namespace ChatCommandAPI.Utils
{
    public static class Chat
    {
        /// <summary>
        /// This stub writes the text to the console with a "[Chat]" prefix, whereas the library's
        /// Chat.Print shows it in the game's chat.
        /// </summary>
        public static void Print(string text) => Console.WriteLine($"[Chat] {text}");
    }
}
