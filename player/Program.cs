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
                if (!player.Execute(line))
                {
                    return;
                }
            }

            player.Execute("quit");
        }
    }
}
