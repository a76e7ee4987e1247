/*
 * Switches the main menu between tutorial and normal mode. In tutorial mode it schedules the
 * tutorial arrow to appear above a target after a delay and disables the deck editor, collection
 * and shop buttons. In normal mode it hides the arrow and enables them again. Neither branch
 * changes playMenuButton.
 */
using UnityEngine;



namespace Zallezo
{
    public class MainMenuButtonController : MonoBehaviour
    {
        public GLStandardButton playMenuButton;
        public GLStandardButton deckEditorButton;
        public GLStandardButton collectionButton;
        public GLStandardButton shopButton;

        public Transform tutorialArrowTarget;
        public float tutorialDisplacePosiion;
        public float tutorialActiveDelay;

        public void ChangeButtonState(bool isTutorial)
        {
            if (isTutorial)
            {
                // The position is read now from the target's local position, raised by
                // tutorialDisplacePosiion, and captured by the delayed callback.
                Vector3 arrowPos = tutorialArrowTarget.localPosition;
                arrowPos.y += tutorialDisplacePosiion;
                LeanTween.delayedCall(tutorialActiveDelay, () =>
                    {
                        TutorialController.Instance.SetArrowPosition(arrowPos, true);
                        TutorialController.Instance.ChangeArrowAnimation(TutorialController.arrowAmimType.Short);
                        TutorialController.Instance.ArrowActiveChange(true);

                    });

               

                deckEditorButton.isEnabled = false;
                collectionButton.isEnabled = false;
                shopButton.isEnabled = false;
                return;

            }
            else
            {
                TutorialController.Instance.ArrowActiveChange(false);

                deckEditorButton.isEnabled = true;
                collectionButton.isEnabled = true;
                shopButton.isEnabled = true;
            }



        }

    }

}
