/*
 * Plain data holder for a pack's object type, id, count and name.
 */
using UnityEngine;

namespace Zallezo
{
    public class PackInfo
    {
        public int objectType;
        public int objectId;
        public int objectNum;
        public string name;
    }
}
