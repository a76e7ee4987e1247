/*
 * Static string fields holding the English text the client shows to players: mode introductions,
 * matching and connection errors, purchase prompts, cabal editor dialogs, Facebook link prompts
 * and the cabal editor tutorial script, plus two small holder classes for a version message and a
 * menu notice. Every member is static, so callers read them as ClientTextDefs.Name without
 * creating an instance. Apart from TXT_Menu's field, none is const or readonly, so any code can
 * overwrite a text at runtime and every later reader sees the new value.
 */
namespace Zallezo
{
	public class ClientTextDefs
	{
		/// <summary>
		/// The public constructor has an empty body, and the class has no instance state.
		/// </summary>
		public ClientTextDefs ()
		{
		}
		public static string Test = "test";

		public static string SnsConnectSuccessAndToLogin = "connection complete. Please log in again.";

		/// <summary>
		/// These Visit* field names match the visit_* keys in PPKey, except VisitTutorial, which
		/// has no matching key there.
		/// </summary>
		public static string VisitDuel = "In the TERRITORY mode, you will be matched against players from the same geographical region.";
		/// <summary>
		/// The backslash-escaped quotes appear as literal quotation marks around Insight in the
		/// displayed text.
		/// </summary>
		public static string VisitGambit = "The GAMBIT mode presents you with puzzles of increasing complexity. Gambits require \"Insight,\" which recovers at a rate of 1 every 30 minutes. It can also be restored with Fruit of Rhoa.";
		public static string VisitMainMenu = "In the MAIN MENU, [ initial description ].";
		public static string VisitNormalMatch = "Live the rise and fall of an empire in the NORMAL mode. Assemble powerful pawns and spells, and pit your will against rivals both real and ghostly.";
		public static string VisitPractice = "Use the PRACTICE mode to hone your skills and try out new ideas. Practice matches do not count towards rankings.";
		/// <summary>
		/// The embedded \n sequences put fixed line breaks in the text, including a blank line
		/// after the first sentence.
		/// </summary>
		public static string VisitTutorial = "This tutorial consists of 3 stages.\n\nAll game modes are unlocked after you\ncomplete the first stage.";

		public static string MatchingCanceled = "Matching Canceled";
		public static string BattleInitTimeout = "Invalid opponent. Please try again.";
		public static string MatchingTimeOut = "Matching TimeOut";

        public static string ItemPurchase_Insight_Title = "GAIN INSIGHT";
        public static string ItemPurchase_Insight_Message = "You can eat a Fruit of Rhoa to gain more insight. Do you want to buy a Fruit of Rhoa?";
        public static string ItemPurchase_Ladon_Title = "ELEVATE TO ASPIROI";
        public static string ItemPurchase_Ladon_Message = "A ladon's heart can turn some creatures into aspirois. Do you want to buy a ladon's heart?";

        /// <summary>
        /// All four connection failure fields hold the same sentence, so the player sees identical
        /// text whatever the failure kind; because each kind has its own field, each one can be
        /// reworded separately.
        /// </summary>
        public static string BattleConnect_ConnectionError = "Unable to connect with the server.";
		public static string BattleConnect_ParseError = "Unable to connect with the server.";
		public static string BattleConnect_ServerError = "Unable to connect with the server.";
		public static string BattleConnect_Timeout = "Unable to connect with the server.";

		/// <summary>
		/// Dialog texts come in Title and Message pairs that share a prefix, one for the header and
		/// one for the body.
		/// </summary>
		public static string DeckEditor_DeleteTitle = "DISBAND A CABAL";
		public static string DeckEditor_DeleteMessage = "Disbanding a cabal will not affect this gem.\nDo you want to disband this cabal?";
		public static string DeckEditor_CantSaveTitle = "CABAL NOT SAVED";
		public static string DeckEditor_CantSaveMessage = "Do you want to quit the Cabal Editor without saving this cabal? Cabals must have 30 gem. If you have multiples, the same gem can be added up to twice. Do you want to quit the Cabal Editor without saving this cabal?";
		/// <summary>
		/// States the rule that a gem chosen as aspiroi may not also appear as a creature in the
		/// same cabal, the rule CABAL_Tutorial_Text5_1 also states.
		/// </summary>
		public static string DeckEditor_CantSaveAspiroiMessage = "Aspirois and creatures cannot overlap in the same cabal. Replace any gem that is identical to your chosen aspiroi.";

		public static string Cnf_FbConnectedTitle = "FACEBOOK";
		public static string Cnf_FbConnectedMessage = "You are already connecting with a Facebook account.";
		public static string Cnf_FbExistsTitle = "FACEBOOK";
		/// <summary>
		/// The \n and the reference mark put the erase warning on its own line, as a note under the
		/// question.
		/// </summary>
		public static string Cnf_FbExistsMessage = "An existing game data is linked to this Facebook account. Load the existing data linked this account?\n※Current game data will be erased.";


		/// <summary>
		/// Tutorial entries are numbered by step and sub-step, so Text4_1 and Text4_2 are two texts
		/// of step 4.
		/// </summary>
		public static string CABAL_Tutorial_Text1_1 = "Welcome to the Cabal Editor. A cabal is a set consisting of 1 aspiroi and 30 creatures and spells. For your first cabal, let's modify one of the 2 defaults available.";
		public static string CABAL_Tutorial_Text1_2 = "///////First , select the deck on which to base";
		public static string CABAL_Tutorial_Text2_1 = "This is a Lawful cabal. As you can see, a cabal can contain multiples of the same spell or creature.";
		public static string CABAL_Tutorial_Text2_2 = "The aspiroi, or leader, of this cabal is VALKEN. Let's try replacing him. ";
		public static string CABAL_Tutorial_Text3 = "As you can see, Valken is not the only aspiroi available. Tap and hold \"Dragon Darkly.\"";
		public static string CABAL_Tutorial_Text4_1 = "\"Dragon Darkly\" has the power to remove the ability of a creature in the either wing.";
		public static string CABAL_Tutorial_Text4_2 = "A complimentary item, \"Ladon's Heart,\" has been placed in your account. You can ELEVATE Dragon Darkly to an aspiroi using 1 Ladon's Heart.";
		public static string CABAL_Tutorial_Text5_1 = "\"Dragon Darkly\" is now unlocked! Select it as your new aspiroi.\n\nYou'll have more opportunities to elevate new aspirois as you acquire new creatures. Beware: You cannot use the same gem as both an aspiroi and a creature in the same cabal.";
		public static string CABAL_Tutorial_Text5_2 = "///////You'll have more opportunities to elevate new aspirois as you acquire new creatures.";
		public static string CABAL_Tutorial_Text6 = "///////It is reflected by selecting Done";
		public static string CABAL_Tutorial_Text7_1 = "Well done. Your new Dragon Darkly cabal is ready for use. Changing the aspiroi can give a whole new character to the same cabal.";
		public static string CABAL_Tutorial_Text7_2 = "When you acquire a new creature, check this Cabal Editor to see whether it can be elevated. Ladon's Hearts can be acquired through challenges, or purchased at the store.";
    }

    public class MSG_Http
    {
        /// <summary>
        /// Player-facing message for a version mismatch, kept in its own class apart from
        /// ClientTextDefs.
        /// </summary>
        public static string VersionLack = "A new version is available. Please download the latest version.";
    }

    public class TXT_Menu
    {
        /// <summary>
        /// The only readonly field in this file: it is set once by its initializer and cannot be
        /// reassigned.
        /// </summary>
        public static readonly string Notice_Gifts = "Claim your free gift today!";
    }
}
