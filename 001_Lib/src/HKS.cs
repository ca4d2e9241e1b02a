/*
 * Static Test returns an empty string and does nothing else.
 */
using System.ServiceModel;

namespace Lib
{
    public class HKS
    {
        public static string Test()
        {
            return "";
        }
    }

}
