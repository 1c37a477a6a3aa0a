/*
 * Describes how each purchasable character is obtained. A CharacterOffer pairs a CharacterDef with
 * an UnlockInfo, and the UnlockInfo says whether the character comes from an in-app product or
 * from a cross-promotion link. CharacterOffers.IAPs is the static catalogue of these pairs, and
 * Main hands it to CharacterUnlocker. CharacterDef carries identity, display text, prefab path and
 * theme, and its equality is decided by Id alone.
 */
using System;
using FENBENOR.IAP;

namespace DiscoDave
{
    public struct CrossPromotion
    {
        /// <summary>
        /// Chaining to this() zero-initializes the struct so the auto-property can be assigned; a
        /// default-constructed CrossPromotion leaves StoreURL null.
        /// </summary>
        public CrossPromotion(string androidPlayStore)
            : this()
        {
            StoreURL = androidPlayStore;
        }

        public string StoreURL { get; private set; }
    }

    /// <summary>
    /// Each constructor sets exactly one of HasIAP and HasCrossPromotion. A default-constructed
    /// UnlockInfo, as in CharacterOffers.Empty, has both false, so callers must check the flags
    /// before trusting IAP or CrossPromotion.
    /// </summary>
    public struct UnlockInfo
    {
        public UnlockInfo(ShopProductDef iap)
            : this()
        {
            HasIAP = true;
            HasCrossPromotion = false;
            IAP = iap;
            CrossPromotion = new CrossPromotion();
        }
        public UnlockInfo(CrossPromotion crossPromotion)
            : this()
        {
            HasIAP = false;
            HasCrossPromotion = true;
            // The IAP slot holds an empty ShopProductDef here, so only the flags tell the two
            // kinds of unlock apart.
            IAP = new ShopProductDef();
            CrossPromotion = crossPromotion;
        }

        public bool HasIAP { get; private set; }
        public bool HasCrossPromotion { get; private set; }

        public ShopProductDef IAP { get; private set; }
        public CrossPromotion CrossPromotion { get; private set; }
    }
    
    /// <summary>
    /// A plain mutable struct, so an offer assigned to a variable is an independent copy and
    /// editing it does not change the entry it came from.
    /// </summary>
    public struct CharacterOffer
    {
        public CharacterDef CharacterDef;
        public UnlockInfo UnlockInfo;
        
        public CharacterOffer(CharacterDef character, UnlockInfo unlock)
        {
            CharacterDef = character;
            UnlockInfo = unlock;
        }
    }

    public static class CharacterOffers
    {
        /// <summary>
        /// These URL fields must stay declared above IAPs. Static field initializers run in textual
        /// order, so moving them below would build the cross-promotion entries with null URLs.
        /// </summary>
        private static string AsgardRunStoreURL = "market://details?id=com.example.runnergame";
        private static string SuperPetFacebookURL = "https://www.facebook.com/examplepetgame";
        private static string DiscoDaveFacebookURL = "https://www.facebook.com/examplediscogame";
        private static string SeldeTraFacebookURL = "https://www.facebook.com/examplestudio/";
        private static string SeldeTraTwitterURL = "https://twitter.com/examplestudio";

        /// <summary>
        /// The offer for GameCharacters.Empty uses a default UnlockInfo, so neither HasIAP nor
        /// HasCrossPromotion is set.
        /// </summary>
        public static CharacterOffer Empty = new CharacterOffer(GameCharacters.Empty, new UnlockInfo());
        /// <summary>
        /// Thirty-nine offers. Five of them (Sven, NimbleNinja, DiscoSloth, Sloth, Twitter) unlock
        /// through a cross-promotion URL, and the rest through the matching product in
        /// DiscoDave.IAPs. Main passes this array to CharacterUnlocker, so a new character added
        /// here needs either a product or a URL.
        /// </summary>
        public static CharacterOffer[] IAPs = new[] {
            new CharacterOffer(GameCharacters.AmazonWarrior, new UnlockInfo(DiscoDave.IAPs.AmazonWarrior)),
            new CharacterOffer(GameCharacters.Cleopatria, new UnlockInfo(DiscoDave.IAPs.Cleopatria)),
            new CharacterOffer(GameCharacters.CopterGupta, new UnlockInfo(DiscoDave.IAPs.CopterGupta)),
            new CharacterOffer(GameCharacters.Dafin, new UnlockInfo(DiscoDave.IAPs.Dafin)),
            new CharacterOffer(GameCharacters.Flamingo, new UnlockInfo(DiscoDave.IAPs.Flamingo)),
            new CharacterOffer(GameCharacters.FunkyFrank, new UnlockInfo(DiscoDave.IAPs.FunkyFrank)),
            new CharacterOffer(GameCharacters.Lion, new UnlockInfo(DiscoDave.IAPs.Lion)),
            new CharacterOffer(GameCharacters.MercurialFreddie, new UnlockInfo(DiscoDave.IAPs.MercurialFreddie)),
            new CharacterOffer(GameCharacters.Picard, new UnlockInfo(DiscoDave.IAPs.Picard)),
            new CharacterOffer(GameCharacters.Dino, new UnlockInfo(DiscoDave.IAPs.Dino)),
            new CharacterOffer(GameCharacters.PunkRockPenny, new UnlockInfo(DiscoDave.IAPs.PunkRockPenny)),
            new CharacterOffer(GameCharacters.ProperLady, new UnlockInfo(DiscoDave.IAPs.ProperLady)),
            new CharacterOffer(GameCharacters.Penguin, new UnlockInfo(DiscoDave.IAPs.Penguin)),
            new CharacterOffer(GameCharacters.Skeleton, new UnlockInfo(DiscoDave.IAPs.Skeleton)),
            new CharacterOffer(GameCharacters.TinaTurntable, new UnlockInfo(DiscoDave.IAPs.TinaTurntable)),
            new CharacterOffer(GameCharacters.Wizzard, new UnlockInfo(DiscoDave.IAPs.Wizzard)),
            new CharacterOffer(GameCharacters.UndeadPunk, new UnlockInfo(DiscoDave.IAPs.UndeadPunk)),
            new CharacterOffer(GameCharacters.Witch, new UnlockInfo(DiscoDave.IAPs.Witch)),
            new CharacterOffer(GameCharacters.Skrixell, new UnlockInfo(DiscoDave.IAPs.Skrixell)),
            new CharacterOffer(GameCharacters.TechnoViking, new UnlockInfo(DiscoDave.IAPs.TechnoViking)),
            new CharacterOffer(GameCharacters.Sven, new UnlockInfo(new CrossPromotion(AsgardRunStoreURL))),
            new CharacterOffer(GameCharacters.FootballPlayer, new UnlockInfo(DiscoDave.IAPs.FootballPlayer)),
            new CharacterOffer(GameCharacters.NimbleNinja, new UnlockInfo(new CrossPromotion(SuperPetFacebookURL))),
            new CharacterOffer(GameCharacters.PolkaPolly, new UnlockInfo(DiscoDave.IAPs.PolkaPolly)),
            new CharacterOffer(GameCharacters.IanTavoltra, new UnlockInfo(DiscoDave.IAPs.IanTavoltra)),
            new CharacterOffer(GameCharacters.DarrelBarrel, new UnlockInfo(DiscoDave.IAPs.DarrelBarrel)),
            new CharacterOffer(GameCharacters.SoldierMan, new UnlockInfo(DiscoDave.IAPs.SoldierMan)),
            new CharacterOffer(GameCharacters.RoyalGuard, new UnlockInfo(DiscoDave.IAPs.RoyalGuard)),
            new CharacterOffer(GameCharacters.PartyPirate, new UnlockInfo(DiscoDave.IAPs.PartyPirate)),
            new CharacterOffer(GameCharacters.Ghost, new UnlockInfo(DiscoDave.IAPs.Ghost)),
            new CharacterOffer(GameCharacters.HeadlessHarry, new UnlockInfo(DiscoDave.IAPs.HeadlessHarry)),
            new CharacterOffer(GameCharacters.JerryMachete, new UnlockInfo(DiscoDave.IAPs.JerryMachete)),

            new CharacterOffer(GameCharacters.DiscoSloth, new UnlockInfo(new CrossPromotion(DiscoDaveFacebookURL))),
            new CharacterOffer(GameCharacters.Sloth, new UnlockInfo(new CrossPromotion(SeldeTraFacebookURL))),
            new CharacterOffer(GameCharacters.Twitter, new UnlockInfo(new CrossPromotion(SeldeTraTwitterURL))),

            new CharacterOffer(GameCharacters.Rudolf, new UnlockInfo(DiscoDave.IAPs.Rudolf)),
            new CharacterOffer(GameCharacters.SnowElf, new UnlockInfo(DiscoDave.IAPs.SnowElf)),
            new CharacterOffer(GameCharacters.Snowman, new UnlockInfo(DiscoDave.IAPs.Snowman)),
            new CharacterOffer(GameCharacters.Grinch, new UnlockInfo(DiscoDave.IAPs.Grinch))
        };
    }

    public struct CharacterDef: IEquatable<CharacterDef>
    {
        /// <summary>
        /// Forwards to the full constructor with an empty description.
        /// </summary>
        public CharacterDef(string id, string name, string prefabPath, GameTheme theme): this(id, name, prefabPath, string.Empty, theme)
        {
        }

        public CharacterDef(string id, string name, string prefabPath, string description, GameTheme theme)
            : this()
        {
            Id = id;
            Name = name;
            Description = description;
            PrefabPath = prefabPath;
            Theme = theme;
        }

        public string Id { get; private set; }
        public string Name { get; private set; }
        public string Description { get; private set; }
        public string PrefabPath { get; private set; }
        public GameTheme Theme { get; private set; }

        /// <summary>
        /// Only Id is compared, so two definitions with the same Id but different names or prefabs
        /// count as equal. Id must be non-null on the instance this is called on, or the call
        /// throws.
        /// </summary>
        public bool Equals(CharacterDef other)
        {
            return Id.Equals(other.Id);
        }
    }
}
