/*
 * Debug screen whose handlers wipe saved progress, grant coins, unlock every character or toggle
 * the frame counter; it shows and hides by toggling its own GameObject.
 */
using Atlas;
using FENBENOR;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace DiscoDave {
  public class CheatsScreen : MonoBehaviour, IScreen {
    private const int CHEAT_COINS = 100;

    [Dependency]
    private ScreenStack _screenStack;
    [Dependency]
    private PlayerProfile _playerProfile;
    [Dependency]
    private CharacterUnlocker _characterUnlocker;
    [Dependency]
    private FPSCounter _fpsCounter;

    public void Init() {
      IOC.InjectDependeciesInto(this);
    }

    public void AddedToStack(ScreenParams paramz) {
      BecameVisible();
    }

    public void RemovedFromStack() {
      BecameHidden();
    }

    public void BecameHidden() {
      gameObject.SetActive(false);
    }

    public void BecameVisible() {
      gameObject.SetActive(true);
    }

    public void BackButtonHandler() {
      _screenStack.Pop();
    }

    public void ResetData() {
      // Deletes every PlayerPrefs key, then reloads the active scene by build index so all state
      // starts fresh.
      PlayerPrefs.DeleteAll();
      SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void AddCoins() {
      // Each call adds CHEAT_COINS, which is 100.
      _playerProfile.AddCoins(CHEAT_COINS);
    }

    public void UnlockCharacters() {
      _characterUnlocker.UnlockAllCharacters();
    }

    public void ActivateFPSCounter() {
      _fpsCounter.ToggleCounter();
    }
  }
}
