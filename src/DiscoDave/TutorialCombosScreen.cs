/*
 * Tutorial panel that explains combos; DiscoTutorial pushes and pops it, and it only shows and hides itself.
 */
namespace DiscoDave {
  public class TutorialCombosScreen : EmptyScreen {
  }
}
