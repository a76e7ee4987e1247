using UnityEngine;

namespace Zallezo
{
    /// <summary>
    /// No Serializable attribute, unlike the data classes in Zallezo.data.
    /// </summary>
    public class HandInfo
    {
        public int hand;
    }
}
