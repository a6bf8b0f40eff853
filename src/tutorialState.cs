/// <summary>
/// Tutorial step, kept in TutorialManager.state; tut0 is the value before TutorialManager has set
/// one.
/// </summary>
public enum tutorialState
{
    tut0,
    tut1,
    tut2,
    tut3,
    noTut
}
