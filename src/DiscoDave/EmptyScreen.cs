/*
 * Screen with no content or dependencies that only toggles its own GameObject as it is pushed,
 * popped, shown or hidden.
 */
using FENBENOR;
using UnityEngine;

namespace DiscoDave {
  public class EmptyScreen : MonoBehaviour, IScreen {
    public virtual void Init() {
    }

    public virtual void AddedToStack(ScreenParams paramz) {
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
  }
}
