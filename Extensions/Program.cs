/*
 * Counts how often each command-line argument occurs and prints the tallies.
 */
using System;
using System.Collections.Generic;

namespace Extensions
{
   class Program
   {
      static void Main(string[] args)
      {
         Dictionary<string, int> words = new Dictionary<string, int>();
         foreach (string word in args)
         {
            // Repeated words increment and new words start at 1, so args a b a give a=2, b=1.
            words[word] = words.ContainsKey(word) ? words[word] + 1 : 1;
         }
         Console.Write(words.toString());
      }
   }
}
