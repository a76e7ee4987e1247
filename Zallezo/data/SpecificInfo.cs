/*
 * Key-value pair of integers, identical in shape to StatusInfo.
 */
using System;
using UnityEngine;
using Zallezo;

namespace Zallezo.data
{
    [Serializable]
    public class SpecificInfo
    {
        public int  statusKey;      //状態ID
        public int  statusValue;    //状態値
    }
}
