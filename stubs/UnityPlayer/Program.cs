/*
 * Stand-in for the Unity player: boots the scene's first objects, then reads one command a line
 * from standard input (see Host) until the input ends.
 */
using System;
using System.Text;

namespace UnityPlayer
{
    public static class Program
    {
        public static void Main()
        {
            Console.OutputEncoding = Encoding.UTF8;
            Console.InputEncoding = Encoding.UTF8;
            Host host = new Host(Console.Out);
            host.Boot();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                host.Execute(line);
            }
        }
    }
}
