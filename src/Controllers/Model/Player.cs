/*
 * A plain model holding whether the player is hidden and the hiding place used.
 */
namespace Controllers.Model
{
    using Unity;

    public class Player
    {
        public HiddingPlaceScript HiddingPlace { get; set; }
        public bool IsHidden { get; set; }
    }
}
