/*
 * Holds the fixed achievement identifiers in three groups: score, combo and character-unlock
 * tiers. Each identifier carries an Android id, an iOS id and a shared Id. The fields are public
 * static, and Main.InitAchievements reads them to build the checkers that decide when each one is
 * earned.
 */
using FENBENOR;

namespace DiscoDave
{
    public static class Achievements
    {
        public static AchievementId Score100 = new AchievementId { AndroidId = "ACHIEVEMENT_SCORE100_ID", IOSId = "achievements.score100", Id = "achievements.score100" };
        public static AchievementId Score500 = new AchievementId { AndroidId = "ACHIEVEMENT_SCORE500_ID", IOSId = "achievements.score500", Id = "achievements.score500" };
        public static AchievementId Score1000 = new AchievementId { AndroidId = "ACHIEVEMENT_SCORE1000_ID", IOSId = "achievements.score1000", Id = "achievements.score1000" };

        public static AchievementId ComboX5 = new AchievementId { AndroidId = "ACHIEVEMENT_COMBO5_ID", IOSId = "achievements.combo5", Id = "achievements.combo5" };
        public static AchievementId ComboX10 = new AchievementId { AndroidId = "ACHIEVEMENT_COMBO10_ID", IOSId = "achievements.combo10", Id = "achievements.combo10" };
        public static AchievementId ComboX50 = new AchievementId { AndroidId = "ACHIEVEMENT_COMBO50_ID", IOSId = "achievements.combo50", Id = "achievements.combo50" };

        /// <summary>
        /// Main.InitAchievements pairs these three, in order, with UnlockedCharacterCount()
        /// thresholds of 2, 4 and 11.
        /// </summary>
        public static AchievementId Unlocked1 = new AchievementId { AndroidId = "ACHIEVEMENT_UNLOCK1_ID", IOSId = "achievements.unlock1", Id = "achievements.unlock1" };
        public static AchievementId Unlocked3 = new AchievementId { AndroidId = "ACHIEVEMENT_UNLOCK3_ID", IOSId = "achievements.unlock3", Id = "achievements.unlock3" };
        public static AchievementId Unlocked10 = new AchievementId { AndroidId = "ACHIEVEMENT_UNLOCK10_ID", IOSId = "achievements.unlock10", Id = "achievements.unlock10" };
    }
}
