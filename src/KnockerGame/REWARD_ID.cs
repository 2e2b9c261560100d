/*
 * Integer reward ids stored as saved values; RewardManager.GetCurretRewardId returns NONE, which
 * is 0, when no id has been saved.
 */
namespace  KnockerGame
{
    public class REWARD_ID
    {
        public const int NONE = 0;
        public const int GOLD = 1;
        public const int RUBY = 2;
        public const int HEATH = 3;
        public const int AK47 = 4;
        public const int FLAMEGUN = 5;
        public const int BLADEGUN = 6;
        public const int SHOTGUN = 7;
        public const int CHAINSAW = 8;
        public const int ROCKET = 9;
        public const int MINIGUN = 10;
    }
}
