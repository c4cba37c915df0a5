/*
 * Returns a fixed one-entry string list, built anew on every call.
 */
using System;
using System.Collections.Generic;

namespace GaldaDex.IntelliControl.BusinessLogic
{
    public class LanguageFileList
    {
        public static List<string> GetLangFileList()
        {
            // Each caller gets its own list, so changing it affects no other caller.
            return new List<string>
            {
                "String",
            };
        }
    }
}
