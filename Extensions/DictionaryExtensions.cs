/*
 * Formats a dictionary as text: a header naming its key and value types, then one quoted line per
 * entry inside braces.
 */
using System.Collections.Generic;

namespace Extensions
{
   public static class DictionaryExtensions
   {
      public static string toString<TKey, TValue>(this Dictionary<TKey,TValue> dictionary)
      {
         string str = "Dictionary<"+typeof(TKey).Name+", "+typeof(TValue).Name+">\n{\n";
         foreach (KeyValuePair<TKey, TValue> entry in dictionary)
         {
            // A null value makes ToString throw here.
            str = str+" '"+entry.Key.ToString()+"'  \t=> '"+entry.Value.ToString()+"'\n";
         }
         return str+"}\n";
      }
   }
}
