/*
 * Integer codes for the battle UI's selection timing and sub-timing, compared with
 * scene.bui.selectTiming and selectSubTiming. Main timings run 0 to 5, and sub-timings start at
 * 21.
 */
namespace Zallezo {
    public class SelectTimingType {

        public static int None = 0;

        public static int Mulligan = 1;

        public static int Main = 2;

        public static int SelectionAtResolving = 3;

        public static int SelectPhase = 4;

        public static int PlayCard = 5;

        public static int Sub_SelectAttack = 21;
        public static int Sub_CheckAddAbility = 22;
        public static int Sub_SendSpell = 27;
        public static int Sub_SendAbility = 28;
        public static int Sub_ChangeCreature = 29;


        public static int Sub_CardMove = 30;
        public static int Sub_CardEnter = 31;
        public static int Sub_ChoosePostion = 32;

        public static int Sub_Discard = 33;
    }
}
