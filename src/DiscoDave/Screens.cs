/*
 * Gathers one shared static ScreenId per screen, each built from a single string, so screens are
 * named by field throughout the game.
 */
using FENBENOR;

namespace DiscoDave {
public static class Screens {
  public static ScreenId Scene = new ScreenId("Scene");
  public static ScreenId MainMenu = new ScreenId("MainMenu");
  public static ScreenId Gameplay = new ScreenId("Gameplay");
  public static ScreenId Pause = new ScreenId("Pause");
  public static ScreenId Hack = new ScreenId("Hack");
  public static ScreenId GameOver = new ScreenId("GameOver");
  public static ScreenId Revive = new ScreenId("Revive");
  public static ScreenId CharacterIAP = new ScreenId("CharacterIAP");
  public static ScreenId CharacterUnlock = new ScreenId("CharacterUnlock");
  public static ScreenId Shop = new ScreenId("Shop");
  /// <summary>
  /// The string need not match the field: Gift is built from "FreeGift", and the three tutorial
  /// screens from "Tutorial0", "Tutorial1" and "Tutorial2".
  /// </summary>
  public static ScreenId Gift = new ScreenId("FreeGift");
  public static ScreenId Cheats = new ScreenId("Cheats");
  public static ScreenId RewardedVideo = new ScreenId("RewardedVideo");
  public static ScreenId Localization = new ScreenId("Localization");
  public static ScreenId TutorialControls = new ScreenId("Tutorial0");
  public static ScreenId TutorialRules = new ScreenId("Tutorial1");
  public static ScreenId TutorialCombos = new ScreenId("Tutorial2");
}
}
