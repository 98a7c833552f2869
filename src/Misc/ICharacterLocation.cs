namespace Misc
{
    /// <summary>
    /// A character whose floor is tracked by floor triggers.
    /// </summary>
    public interface ICharacterLocation
    {
        Location Location { get; set; }
    }
}
