/*
 * Base class for tutorial steps. StartStep first locates the scene objects a step needs, and the
 * manager then polls IsTutorialStepComplete every frame to decide when to move on.
 */
namespace Com.Cyvotix.FlipTheBoard.Tutorial
{
    public abstract class TutorialStep
    {
        public readonly bool IsRotationAllowed;
        protected TutorialManager _tutorialManager;


        protected TutorialStep(TutorialManager manager, bool isRotationAllowed)
        {
            _tutorialManager = manager;
            IsRotationAllowed = isRotationAllowed;
        }

        public virtual void StartStep()
        {
            FindRequiredElements();
        }


        protected abstract void FindRequiredElements();

        public abstract bool IsTutorialStepComplete();
    }
}
