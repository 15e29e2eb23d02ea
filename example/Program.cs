/*
 * Prints resource strings for command-line keys, then each shortcut code and name the resource
 * manager holds.
 */
using System;
using System.Collections.Generic;

namespace PelneFen
{
    public class ClassExample
    {
        public static void Main(string[] args)
        {
            ClassResourceManager objResourceManager = new ClassResourceManager();
            // Any first argument is taken as the language, so key lookups start at index one.
            string strLanguage = args.Length > 0 ? args[0] : ClassResourceManager.setLanguage;
            for (int i = 1; i < args.Length; i++)
            {
                Console.WriteLine(args[i] + ": " + objResourceManager.GetString(args[i], strLanguage));
            }

            foreach (KeyValuePair<int, string> objShortcutKey in objResourceManager.m_dictShortcutKeys)
            {
                Console.WriteLine(objShortcutKey.Key + " " + objShortcutKey.Value);
            }
        }
    }
}
