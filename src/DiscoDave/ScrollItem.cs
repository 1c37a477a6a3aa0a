/*
 * Groups one character's definition, unlock stats and UI wrapper in a plain holder without
 * behaviour.
 */
using FENBENOR;
using UnityEngine;
using UnityEngine.UI;
using DiscoDave;

namespace DiscoDave {
internal class ScrollItem {
  public CharacterDef CharacterData;
  public CharacterUnlockStats UnlockStats;
  public UICharacterWrapper UICharacter;
}
}
