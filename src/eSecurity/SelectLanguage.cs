/*
 * Merges one XAML resource dictionary into the application's resources for each requested file
 * name. Each comes from the Language folder of the chosen culture, and the culture falls back to
 * zh-CN when none is given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace eSecurity
{
    public class SelectLanguage
    {
        public static void LoadLanguage(string language,List<string> currentLanguageFile)
        {
            //加载默认中文语言包

            if (string.IsNullOrEmpty(language))
            {
                language = "zh-CN";
            }
            
            ResourceDictionary dictionary;

            foreach (var file in currentLanguageFile)
            {
                dictionary = new ResourceDictionary();
                // For language en-US and file Main, the relative path becomes
                // Language\en-US\Main.xaml.
                dictionary.Source = new
                Uri(@"Language\" + language + @"\" + file + ".xaml", UriKind.RelativeOrAbsolute);
                if (!Application.Current.Resources.MergedDictionaries.Contains(dictionary))
                {
                    Application.Current.Resources.MergedDictionaries.Add(dictionary);
                }
            }
        }
    }
}
