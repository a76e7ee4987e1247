/*
 * Serializable holder for one string; TutorialInfo keeps a list of these.
 */
using System;
using UnityEngine;
using Zallezo;

namespace Zallezo
{
    [Serializable]
    public class TextInfo
    {
        public string   text;
    }
}
