using System;

namespace Example
{
    /// <summary>
    /// The start: builds the first scene, then reads one typed command a line, each followed by a
    /// frame, until the input ends.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            Console.OutputEncoding = System.Text.Encoding.UTF8;
            Host.Paced = true;
            Host.Boot();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                Host.Execute(line);
            }
        }
    }
}
