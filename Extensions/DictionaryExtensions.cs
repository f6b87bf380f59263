using System.Collections.Generic;

namespace Extensions
{
   public static class DictionaryExtensions
   {
      public static string toString<TKey, TValue>(this Dictionary<TKey,TValue> set)
      {
         string str = "Dictionary<"+typeof(TKey).Name+", "+typeof(TValue).Name+">\n{\n";
         foreach (KeyValuePair<TKey, TValue> word in set)
         {
            str = str+" '"+word.Key.ToString()+"'  \t=> '"+word.Value.ToString()+"'\n";
         }
         return str+"}\n";
      }
   }
}
