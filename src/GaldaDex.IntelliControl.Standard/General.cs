using System.Text;

namespace GaldaDex.IntelliControl.Standard
{
    public class General
    {
        /// <summary>
        /// Null entries add nothing. An empty parameter list returns an empty string.
        /// </summary>
        public static string MergeString(params string[] paramList)
        {
            StringBuilder str = new StringBuilder();
            foreach (string str2 in paramList)
            {
                str.Append(str2);
            }
            return str.ToString();
        }
    }
}
