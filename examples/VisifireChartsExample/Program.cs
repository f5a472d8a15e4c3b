/*
 * Fills a Visifire StringCollection with three ContentString entries and prints each one by its
 * index through GetString. It then asks for the index one past the last entry and prints the
 * message of any ArgumentException this raises.
 */
using System;
using Visifire.Charts;

namespace VisifireChartsExample
{
    public static class Program
    {
        public static void Main()
        {
            StringCollection strings = new StringCollection();
            foreach (string text in new[] { "North", "South", "East" })
            {
                strings.Add(new ContentString { Content = text });
            }

            for (int i = 0; i < strings.Count; i++)
            {
                Console.WriteLine(i + ": " + strings.GetString(i));
            }

            try
            {
                strings.GetString(strings.Count);
            }
            catch (ArgumentException ex)
            {
                Console.WriteLine(strings.Count + ": " + ex.Message);
            }
        }
    }
}
