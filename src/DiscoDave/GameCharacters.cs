/*
 * Declares each playable character once as a shared static CharacterDef and gathers them into two
 * arrays: All, with every character except Empty, and LotteryEligible, a 34-entry subset of it.
 * The arrays take the field values when the type is initialised, so code can either walk a list or
 * name one character by its field. C# runs static field initialisers from top to bottom, which is
 * why both arrays come after every field they list; moved above them, they would pick up fields
 * not yet assigned.
 */
using DiscoDave;

namespace DiscoDave {
public static class GameCharacters {
  /// <summary>
  /// Carries empty strings and the Crime theme, and it is in neither array, so walking All or
  /// LotteryEligible never reaches it.
  /// </summary>
  public static CharacterDef Empty = new CharacterDef(string.Empty, string.Empty, string.Empty, GameTheme.Crime);
  /// <summary>
  /// The four-argument form takes a one-line name, an upper-case text whose \n breaks it over two
  /// lines, a path under "Characters/" and a GameTheme. None of these strings is derived from the
  /// field name, so renaming a field changes nothing here. The two texts can also disagree, as with
  /// IanTavoltra's "Ian Tavoltra" against "TONY\nTAVOLTRA".
  /// </summary>
  public static CharacterDef DiscoDave = new CharacterDef("Disco Dave", "DISCO\nDAVE", "Characters/DiscoDave", GameTheme.Crime);
  public static CharacterDef AmazonWarrior = new CharacterDef("Grindy Gladiatrix", "GRINDY\nGLADIATRIX", "Characters/AmazonWarrior", GameTheme.Crime);
  public static CharacterDef Cleopatria = new CharacterDef("Cobra Cleo", "COBRA\nCLEO", "Characters/Cleopatria", GameTheme.Crime);
  public static CharacterDef CopterGupta = new CharacterDef("Copter Gupta", "COPTER\nGUPTA", "Characters/CopterGupta", GameTheme.Crime);
  public static CharacterDef Dafin = new CharacterDef("Dancy Daphne", "DANCY\nDAPHNE", "Characters/Dafin", GameTheme.Crime);
  public static CharacterDef Dino = new CharacterDef("Dynamite Dino", "DYNAMITE\nDINO", "Characters/Dino", GameTheme.Crime);
  public static CharacterDef Flamingo = new CharacterDef("Flamboyant Flamingo", "FLAMBOYANT\nFLAMINGO", "Characters/Flamingo", GameTheme.Crime);
  public static CharacterDef FunkyFrank = new CharacterDef("Funky Frank", "FUNKY\nFRANK", "Characters/FunkyFrank", GameTheme.Crime);
  public static CharacterDef Lion = new CharacterDef("Litefeet Leo", "LITEFEET\nLEO", "Characters/Lion", GameTheme.Crime);
  public static CharacterDef MercurialFreddie = new CharacterDef("Mercurial Freddie", "MERCURIAL\nFREDDIE", "Characters/MercurialFreddie", GameTheme.Crime);
  /// <summary>
  /// Themes are set per entry, not by position: Penguin takes Xmas among Crime neighbours, and the
  /// Xmas and Spooky characters are spread through the declarations.
  /// </summary>
  public static CharacterDef Penguin = new CharacterDef("Frosty Fahrenheit", "FROSTY\nFAHRENHEIT", "Characters/Penguin", GameTheme.Xmas);
  public static CharacterDef Picard = new CharacterDef("Jolly Jean-Luc", "JOLLY\nJEAN-LUC", "Characters/Picard", GameTheme.Crime);
  public static CharacterDef ProperLady = new CharacterDef("Cherry Poppins", "CHERRY\nPOPPINS", "Characters/ProperLady", GameTheme.Crime);
  public static CharacterDef PunkRockPenny = new CharacterDef("Pogo Penny", "POGO\nPENNY", "Characters/PunkRockPenny", GameTheme.Crime);
  public static CharacterDef Skeleton = new CharacterDef("Skillful Skellington", "SKILLFUL\nSKELLINGTON", "Characters/Skeleton", GameTheme.Spooky);
  public static CharacterDef Skrixell = new CharacterDef("Skrixell", "SKRIXELL", "Characters/Skrixell", GameTheme.Crime);
  public static CharacterDef TechnoViking = new CharacterDef("Techno Viking", "TECHNO\nVIKING", "Characters/TechnoViking", GameTheme.Crime);
  public static CharacterDef TinaTurntable = new CharacterDef("Tina Turntable", "TINA\nTURNTABLE", "Characters/TinaTurntable", GameTheme.Crime);
  public static CharacterDef UndeadPunk = new CharacterDef("Anarchy Abercrombie", "ANARCHY\nABERCROMBIE", "Characters/UndeadPunk", GameTheme.Spooky);
  public static CharacterDef Witch = new CharacterDef("Waltzy Witch", "WALTZY\nWITCH", "Characters/Witch", GameTheme.Spooky);
  public static CharacterDef Wizzard = new CharacterDef("Wonky Wizard", "WONKY\nWIZARD", "Characters/Wizzard", GameTheme.Crime);
  /// <summary>
  /// The five-argument form adds a further two-line string before the theme. Only Sven,
  /// NimbleNinja, Hacker, DiscoSloth, Sloth and Twitter use it, and none of those six is in
  /// LotteryEligible.
  /// </summary>
  public static CharacterDef Sven = new CharacterDef("Sven", "SWIRLY\nSVEN", "Characters/Sven", "VISIT ASGARD RUN\nTO UNLOCK", GameTheme.Xmas);
  public static CharacterDef FootballPlayer = new CharacterDef("Touchdown Timmy", "TOUCHDOWN\nTIMMY", "Characters/FootballPlayer", GameTheme.Crime);
  public static CharacterDef NimbleNinja = new CharacterDef("Nightclub Ninja", "NIGHTCLUB\nNINJA", "Characters/NimbleNinja", "LIKE SUPER PET HERO\nON FACEBOOK", GameTheme.Crime);
  public static CharacterDef Hacker = new CharacterDef("Hacker", "ANONYMOUS\nANDY", "Characters/Hacker", "SECRET\nCHARACTER", GameTheme.Crime);
  public static CharacterDef PolkaPolly = new CharacterDef("Polka Polly", "POLKA\nPOLLY", "Characters/PolkaPolly", GameTheme.Crime);
  public static CharacterDef DarrelBarrel = new CharacterDef("Darrel Barrel", "BARREL\nDARREL", "Characters/DarrelBarrel", GameTheme.Crime);
  public static CharacterDef IanTavoltra = new CharacterDef("Ian Tavoltra", "TONY\nTAVOLTRA", "Characters/IanTavoltra", GameTheme.Crime);
  public static CharacterDef SoldierMan = new CharacterDef("Soldier Man", "SERGEANT\nSTEVE", "Characters/Soldier", GameTheme.Crime);
  public static CharacterDef RoyalGuard = new CharacterDef("Royal Guard", "BUCKINGHAM\nBEN", "Characters/RoyalGuard", GameTheme.Crime);
  public static CharacterDef PartyPirate = new CharacterDef("Party Pirate", "PARTY\nPIRATE", "Characters/PartyPirate", GameTheme.Spooky);
  public static CharacterDef Drak = new CharacterDef("Drak Drak", "COUNT\nDISKULA", "Characters/Drak", GameTheme.Spooky);
  public static CharacterDef Ghost = new CharacterDef("Ghost Ghost", "GROOVY\nGHOST", "Characters/Ghost", GameTheme.Spooky);
  public static CharacterDef HeadlessHarry = new CharacterDef("Headless Harry", "HEADFUL\nHARRY", "Characters/HeadlessHarry", GameTheme.Spooky);
  public static CharacterDef JerryMachete = new CharacterDef("Jerry Machete", "MACHETE\nMITCH", "Characters/JerryMachete", GameTheme.Spooky);
  public static CharacterDef DiscoSloth = new CharacterDef("Disco Sloth", "WERESLOTH\nDAVE", "Characters/DiscoSloth", "LIKE DISCO DAVE\nON FACEBOOK", GameTheme.Spooky);
  public static CharacterDef Sloth = new CharacterDef("Sloth", "AMUSED\nANIMAL", "Characters/Sloth", "LIKE US\nON FACEBOOK", GameTheme.Crime);
  public static CharacterDef Twitter = new CharacterDef("Twitter", "CHATTY\nCANARY", "Characters/Twitter", "FOLLOW US\nON TWITTER", GameTheme.Crime);
  /// <summary>
  /// The path spells "SnowMan" while the field is Snowman, and SoldierMan's path ends in "Soldier".
  /// Paths follow their own names and cannot be rebuilt from field names.
  /// </summary>
  public static CharacterDef Snowman = new CharacterDef("Snowman", "SIR\nSNOW", "Characters/SnowMan", GameTheme.Xmas);
  public static CharacterDef Rudolf = new CharacterDef("Rudolf", "REDNOSED\nREINDEER", "Characters/Rudolf", GameTheme.Xmas);
  public static CharacterDef Grinch = new CharacterDef("Grinch", "GRUMPY\nGREEN GUY", "Characters/Grinch", GameTheme.Xmas);
  public static CharacterDef Santa = new CharacterDef("Santa", "SHADY\nSANTA", "Characters/Santa", GameTheme.Xmas);
  public static CharacterDef SnowElf = new CharacterDef("SnowElf", "HAPPY\nHELPER", "Characters/SnowElf", GameTheme.Xmas);

  /// <summary>
  /// Contains all 43 characters declared above, each once, in an order of its own that starts with
  /// DiscoDave. The array is a public, non-readonly static, so any code can replace it or overwrite
  /// an element for every reader. Inserting or reordering entries shifts the index of each later
  /// character.
  /// </summary>
  public static CharacterDef[] All = new CharacterDef[] {
    DiscoDave,
    Santa,
    SnowElf,
    Rudolf,
    Snowman,
    Grinch,
    Penguin,
    Sven,
    NimbleNinja,
    Sloth,
    Twitter,
    Hacker,
    DiscoSloth,
    Drak,
    Ghost,
    HeadlessHarry,
    JerryMachete,
    PartyPirate,
    Skeleton,
    UndeadPunk,
    Witch,
    PolkaPolly,
    DarrelBarrel,
    IanTavoltra,
    RoyalGuard,
    SoldierMan,
    FootballPlayer,
    AmazonWarrior,
    Lion,
    CopterGupta,
    Cleopatria,
    Picard,
    Dafin,
    Dino,
    FunkyFrank,
    PunkRockPenny,
    Flamingo,
    MercurialFreddie,
    ProperLady,
    TinaTurntable,
    Wizzard,
    Skrixell,
    TechnoViking
  };

  /// <summary>
  /// Takes 34 of the 43 characters in All; the nine left out are DiscoDave, Santa, Drak and the six
  /// built with the extra string. Each entry has a product with the same field name in IAPs, but
  /// these are separate arrays of separate types, so adding a character here adds nothing to All or
  /// to the store products.
  /// </summary>
  public static CharacterDef[] LotteryEligible = new CharacterDef[] {
    Rudolf,
    SnowElf,
    Snowman,
    Grinch,
    Ghost,
    HeadlessHarry,
    JerryMachete,
    PartyPirate,
    Skeleton,
    UndeadPunk,
    Witch,
    PolkaPolly,
    DarrelBarrel,
    IanTavoltra,
    RoyalGuard,
    SoldierMan,
    FootballPlayer,
    AmazonWarrior,
    Lion,
    CopterGupta,
    Cleopatria,
    Picard,
    Dafin,
    Dino,
    FunkyFrank,
    PunkRockPenny,
    Flamingo,
    MercurialFreddie,
    ProperLady,
    Penguin,
    TinaTurntable,
    Wizzard,
    Skrixell,
    TechnoViking
  };
}
}
