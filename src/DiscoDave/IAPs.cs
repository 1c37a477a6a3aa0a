/*
 * Describes each store product as a ShopProductDef with one internal Id and an identifier for each
 * of the Apple and Google stores, and lists them in All. Every product, Empty included, is
 * NonConsumable, which Unity IAP treats as bought once and kept on the account. In each product,
 * AppleId and GoogleId are the same string: a shared reverse-domain prefix followed by the Id.
 * Apart from AdRemoval and CoinMultiplier, each product shares its field name with a character in
 * GameCharacters. All is declared after the products because static initialisers run in textual
 * order and would otherwise read fields not yet set.
 */
using UnityEngine.Purchasing;

using ShopProductDef = FENBENOR.IAP.ShopProductDef;

namespace DiscoDave {
public static class IAPs {
  /// <summary>
  /// Has empty identifiers and is left out of both All and None, so neither array ever yields it.
  /// </summary>
  public static ShopProductDef Empty = new ShopProductDef() {
    Id = string.Empty,
    AppleId = string.Empty,
    GoogleId = string.Empty,
    Type = ProductType.NonConsumable
  };
  /// <summary>
  /// NonConsumable tells Unity IAP that the purchase is permanent and can be restored, rather than
  /// used up like a Consumable.
  /// </summary>
  public static ShopProductDef AdRemoval = new ShopProductDef() {
    Id = "adremoval",
    AppleId = "com.seldetra.discodave.adremoval",
    GoogleId = "com.seldetra.discodave.adremoval",
    Type = ProductType.NonConsumable
  };

  /// <summary>
  /// Built exactly like the character products; no multiplier amount appears in this definition, so
  /// the product only identifies the purchase.
  /// </summary>
  public static ShopProductDef CoinMultiplier = new ShopProductDef() {
    Id = "coinmultiplier",
    AppleId = "com.seldetra.discodave.coinmultiplier",
    GoogleId = "com.seldetra.discodave.coinmultiplier",
    Type = ProductType.NonConsumable
  };

  /// <summary>
  /// Character products follow one pattern: the Id is the field name in lower case, and both store
  /// ids append that Id to the shared prefix. For example, AmazonWarrior gives the Id
  /// "amazonwarrior" and store ids ending in ".amazonwarrior".
  /// </summary>
  public static ShopProductDef AmazonWarrior = new ShopProductDef() {
    Id = "amazonwarrior",
    AppleId = "com.seldetra.discodave.amazonwarrior",
    GoogleId = "com.seldetra.discodave.amazonwarrior",
    Type = ProductType.NonConsumable
  };
  public static ShopProductDef Cleopatria = new ShopProductDef() {
    Id = "cleopatria",
    AppleId = "com.seldetra.discodave.cleopatria",
    GoogleId = "com.seldetra.discodave.cleopatria",
    Type = ProductType.NonConsumable
  };
  public static ShopProductDef CopterGupta = new ShopProductDef() {
    Id = "coptergupta",
    AppleId = "com.seldetra.discodave.coptergupta",
    GoogleId = "com.seldetra.discodave.coptergupta",
    Type = ProductType.NonConsumable
  };
  public static ShopProductDef Dafin = new ShopProductDef() {
    Id = "dafin",
    AppleId = "com.seldetra.discodave.dafin",
    GoogleId = "com.seldetra.discodave.dafin",
    Type = ProductType.NonConsumable
  };
  public static ShopProductDef Dino = new ShopProductDef() {
    Id = "dino",
    AppleId = "com.seldetra.discodave.dino",
    GoogleId = "com.seldetra.discodave.dino",
    Type = ProductType.NonConsumable
  };
  public static ShopProductDef Flamingo = new ShopProductDef() {
    Id = "flamingo",
    AppleId = "com.seldetra.discodave.flamingo",
    GoogleId = "com.seldetra.discodave.flamingo",
    Type = ProductType.NonConsumable
  };
  public static ShopProductDef FunkyFrank = new ShopProductDef() {
    Id = "funkyfrank",
    AppleId = "com.seldetra.discodave.funkyfrank",
    GoogleId = "com.seldetra.discodave.funkyfrank",
    Type = ProductType.NonConsumable
  };
  public static ShopProductDef Lion = new ShopProductDef() {
    Id = "lion",
    AppleId = "com.seldetra.discodave.lion",
    GoogleId = "com.seldetra.discodave.lion",
    Type = ProductType.NonConsumable
  };
  public static ShopProductDef MercurialFreddie = new ShopProductDef() {
    Id = "mercurialfreddie",
    AppleId = "com.seldetra.discodave.mercurialfreddie",
    GoogleId = "com.seldetra.discodave.mercurialfreddie",
    Type = ProductType.NonConsumable
  };
  public static ShopProductDef Penguin = new ShopProductDef() {
    Id = "penguin",
    AppleId = "com.seldetra.discodave.penguin",
    GoogleId = "com.seldetra.discodave.penguin",
    Type = ProductType.NonConsumable
  };
  public static ShopProductDef Picard = new ShopProductDef() {
    Id = "picard",
    AppleId = "com.seldetra.discodave.picard",
    GoogleId = "com.seldetra.discodave.picard",
    Type = ProductType.NonConsumable
  };
  public static ShopProductDef ProperLady = new ShopProductDef() {
    Id = "properlady",
    AppleId = "com.seldetra.discodave.properlady",
    GoogleId = "com.seldetra.discodave.properlady",
    Type = ProductType.NonConsumable
  };
  public static ShopProductDef PunkRockPenny = new ShopProductDef() {
    Id = "punkrockpenny",
    AppleId = "com.seldetra.discodave.punkrockpenny",
    GoogleId = "com.seldetra.discodave.punkrockpenny",
    Type = ProductType.NonConsumable
  };
  public static ShopProductDef Skeleton = new ShopProductDef() {
    Id = "skeleton",
    AppleId = "com.seldetra.discodave.skeleton",
    GoogleId = "com.seldetra.discodave.skeleton",
    Type = ProductType.NonConsumable
  };
  public static ShopProductDef Skrixell = new ShopProductDef() {
    Id = "skrixell",
    AppleId = "com.seldetra.discodave.skrixell",
    GoogleId = "com.seldetra.discodave.skrixell",
    Type = ProductType.NonConsumable
  };
  public static ShopProductDef TechnoViking = new ShopProductDef() {
    Id = "technoviking",
    AppleId = "com.seldetra.discodave.technoviking",
    GoogleId = "com.seldetra.discodave.technoviking",
    Type = ProductType.NonConsumable
  };
  public static ShopProductDef TinaTurntable = new ShopProductDef() {
    Id = "tinaturntable",
    AppleId = "com.seldetra.discodave.tinaturntable",
    GoogleId = "com.seldetra.discodave.tinaturntable",
    Type = ProductType.NonConsumable
  };
  public static ShopProductDef UndeadPunk = new ShopProductDef() {
    Id = "undeadpunk",
    AppleId = "com.seldetra.discodave.undeadpunk",
    GoogleId = "com.seldetra.discodave.undeadpunk",
    Type = ProductType.NonConsumable
  };
  public static ShopProductDef Witch = new ShopProductDef() {
    Id = "witch",
    AppleId = "com.seldetra.discodave.witch",
    GoogleId = "com.seldetra.discodave.witch",
    Type = ProductType.NonConsumable
  };
  /// <summary>
  /// Breaks the pattern: this product's Id is "wonkywizzard", so lower-casing the field name gives
  /// "wizzard", which matches no Id here.
  /// </summary>
  public static ShopProductDef Wizzard = new ShopProductDef() {
    Id = "wonkywizzard",
    AppleId = "com.seldetra.discodave.wonkywizzard",
    GoogleId = "com.seldetra.discodave.wonkywizzard",
    Type = ProductType.NonConsumable
  };
  public static ShopProductDef FootballPlayer = new ShopProductDef() {
    Id = "footballplayer",
    AppleId = "com.seldetra.discodave.footballplayer",
    GoogleId = "com.seldetra.discodave.footballplayer",
    Type = ProductType.NonConsumable
  };
  /// <summary>
  /// This is the one character product whose character is missing from
  /// GameCharacters.LotteryEligible; the other 34 character products all appear there.
  /// </summary>
  public static ShopProductDef NimbleNinja = new ShopProductDef() {
    Id = "nimbleninja",
    AppleId = "com.seldetra.discodave.nimbleninja",
    GoogleId = "com.seldetra.discodave.nimbleninja",
    Type = ProductType.NonConsumable
  };
  public static ShopProductDef PolkaPolly = new ShopProductDef() {
    Id = "polkapolly",
    AppleId = "com.seldetra.discodave.polkapolly",
    GoogleId = "com.seldetra.discodave.polkapolly",
    Type = ProductType.NonConsumable
  };
  public static ShopProductDef IanTavoltra = new ShopProductDef() {
    Id = "iantavoltra",
    AppleId = "com.seldetra.discodave.iantavoltra",
    GoogleId = "com.seldetra.discodave.iantavoltra",
    Type = ProductType.NonConsumable
  };
  public static ShopProductDef DarrelBarrel = new ShopProductDef() {
    Id = "darrelbarrel",
    AppleId = "com.seldetra.discodave.darrelbarrel",
    GoogleId = "com.seldetra.discodave.darrelbarrel",
    Type = ProductType.NonConsumable
  };
  public static ShopProductDef SoldierMan = new ShopProductDef() {
    Id = "soldierman",
    AppleId = "com.seldetra.discodave.soldierman",
    GoogleId = "com.seldetra.discodave.soldierman",
    Type = ProductType.NonConsumable
  };
  public static ShopProductDef PartyPirate = new ShopProductDef() {
    Id = "partypirate",
    AppleId = "com.seldetra.discodave.partypirate",
    GoogleId = "com.seldetra.discodave.partypirate",
    Type = ProductType.NonConsumable
  };
  public static ShopProductDef RoyalGuard = new ShopProductDef() {
    Id = "royalguard",
    AppleId = "com.seldetra.discodave.royalguard",
    GoogleId = "com.seldetra.discodave.royalguard",
    Type = ProductType.NonConsumable
  };
  public static ShopProductDef Ghost = new ShopProductDef() {
    Id = "ghost",
    AppleId = "com.seldetra.discodave.ghost",
    GoogleId = "com.seldetra.discodave.ghost",
    Type = ProductType.NonConsumable
  };
  public static ShopProductDef HeadlessHarry = new ShopProductDef() {
    Id = "headlessharry",
    AppleId = "com.seldetra.discodave.headlessharry",
    GoogleId = "com.seldetra.discodave.headlessharry",
    Type = ProductType.NonConsumable
  };
  public static ShopProductDef JerryMachete = new ShopProductDef() {
    Id = "jerrymachete",
    AppleId = "com.seldetra.discodave.jerrymachete",
    GoogleId = "com.seldetra.discodave.jerrymachete",
    Type = ProductType.NonConsumable
  };
  public static ShopProductDef Rudolf = new ShopProductDef() {
    Id = "rudolf",
    AppleId = "com.seldetra.discodave.rudolf",
    GoogleId = "com.seldetra.discodave.rudolf",
    Type = ProductType.NonConsumable
  };
  public static ShopProductDef SnowElf = new ShopProductDef() {
    Id = "snowelf",
    AppleId = "com.seldetra.discodave.snowelf",
    GoogleId = "com.seldetra.discodave.snowelf",
    Type = ProductType.NonConsumable
  };
  public static ShopProductDef Snowman = new ShopProductDef() {
    Id = "snowman",
    AppleId = "com.seldetra.discodave.snowman",
    GoogleId = "com.seldetra.discodave.snowman",
    Type = ProductType.NonConsumable
  };
  public static ShopProductDef Grinch = new ShopProductDef() {
    Id = "grinch",
    AppleId = "com.seldetra.discodave.grinch",
    GoogleId = "com.seldetra.discodave.grinch",
    Type = ProductType.NonConsumable
  };

  /// <summary>
  /// Holds all 37 products except Empty, each once, close to declaration order, with DarrelBarrel
  /// here ahead of IanTavoltra. Every Id in the array is distinct, so a lookup by Id finds at most
  /// one entry. Eight characters in GameCharacters.All have no product here: DiscoDave, Santa,
  /// Sven, Sloth, Twitter, Hacker, DiscoSloth and Drak.
  /// </summary>
  public static ShopProductDef[] All = new ShopProductDef[] {
    AdRemoval,
    CoinMultiplier,
    AmazonWarrior,
    Cleopatria,
    CopterGupta,
    Dafin,
    Dino,
    Flamingo,
    FunkyFrank,
    Lion,
    MercurialFreddie,
    Penguin,
    Picard,
    ProperLady,
    PunkRockPenny,
    Skeleton,
    Skrixell,
    TechnoViking,
    TinaTurntable,
    UndeadPunk,
    Witch,
    Wizzard,
    FootballPlayer,
    NimbleNinja,
    PolkaPolly,
    DarrelBarrel,
    IanTavoltra,
    SoldierMan,
    PartyPirate,
    RoyalGuard,
    Ghost,
    HeadlessHarry,
    JerryMachete,
    Rudolf,
    SnowElf,
    Snowman,
    Grinch
  };

  /// <summary>
  /// A shared zero-length array: iterating it or reading its Length works where a null reference
  /// would throw, and returning it allocates nothing new.
  /// </summary>
  public static ShopProductDef[] None = new ShopProductDef[0];
}
}
