namespace Signals
{
    /// <summary>The special offer pack that was bought and the guns its boxes gave.</summary>
    public class ShowBuySpecialOfferPackSuccessParameters
    {
        public int packId;
        public LootBoxReward[] rewards;

        public ShowBuySpecialOfferPackSuccessParameters(int packId, LootBoxReward[] rewards)
        {
            this.packId = packId;
            this.rewards = rewards;
        }
    }
}
