/*
 * Tutorial panel that explains landing on the target colour; DiscoTutorial pushes and pops it, and it only shows and hides itself.
 */
namespace DiscoDave {
  public class TutorialColorsScreen : EmptyScreen {
  }
}
