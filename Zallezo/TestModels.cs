/*
 * Reports whether an asset name appears in a fixed list, using an exact, case-sensitive
 * comparison.
 */
using System;

namespace Zallezo
{
    public class TestModels
    {
        private static readonly string[] assetList = new string[]
        {
        };

        public static bool Check(string assetname)
        {
            // With assetList empty, the loop never runs and every call returns false.
            bool beChecked = false;
            foreach (string asset in assetList)
            {
                if (asset.Equals(assetname))
                {
                    beChecked = true;
                    break;
                }
            }
            return beChecked;
        }
    }
}
