using System;

namespace GamePlayer
{
    public static class Program
    {
        /// <summary>
        /// Reads one command a line; the end of input leaves the game as quit does.
        /// </summary>
        public static void Main()
        {
            Console.WriteLine(Player.Help);
            Player player = new Player(Console.Out);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                try
                {
                    if (!player.Execute(line))
                    {
                        return;
                    }
                }
                catch (Exception exception) when (exception is FormatException || exception is ArgumentException)
                {
                    Console.WriteLine(exception.Message + " " + Player.Help);
                }
            }

            player.Execute("quit");
        }
    }
}
