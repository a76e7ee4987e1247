/*
 * Cell id and status pair; SelectRequest sends a list of these.
 */
using System;
using UnityEngine;
using Zallezo;

namespace Zallezo.data
{
    [Serializable]
    public class PositionInfo
    {
        public int  position;   //場所ID
        public int  status;     //エラーＩＤ
    }
}
