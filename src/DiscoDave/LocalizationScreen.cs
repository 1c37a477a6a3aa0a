/*
 * Language picker. Choosing a language loads it, relocalizes every tagged text in the scene and
 * closes the panel.
 */
using Atlas;
using FENBENOR;

namespace DiscoDave {
  public class LocalizationScreen : EmptyScreen {
    [Dependency]
    private ScreenStack _screenStack;
    [Dependency]
    private ILocalizer _localizer;
    [Dependency]
    private TextLocalizer _textLocalizer;

    public override void Init() {
      IOC.InjectDependeciesInto(this);
    }

    public void SelectLanguage(string languageCode) {
      _localizer.SetLocale(languageCode, locale => {
        _textLocalizer.Localize(_localizer);
        _screenStack.Pop();
      });
    }

    public void BackButtonHandler() {
      _screenStack.Pop();
    }
  }
}
