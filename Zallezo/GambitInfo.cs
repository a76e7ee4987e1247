/*
 * Serializable record of one entry in the gambit list returned by TutorialService.
 */
using System;

namespace Zallezo
{
    [Serializable]
    public class GambitInfo
    {
        public int tutorialStage;
        public int clearFlag;
        public int stamina;
        public int mode;
        public string name;
        public string comment;
    }
}
