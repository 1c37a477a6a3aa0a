/*
 * Tutorial panel that shows how to swipe; DiscoTutorial pushes and pops it, and it only shows and hides itself.
 */
namespace DiscoDave {
  public class TutorialControlsScreen : EmptyScreen {
  }
}
