namespace Controllers.Model
{
    /// <summary>
    /// Keys that AnimationController maps to clips.
    /// </summary>
    public enum GameAnimations
    {
        MotherIdle,
        MotherRun,
        MotherAttack1,
        MotherAttack2,
        MotherAttack3,
        MotherDrop,
        PlayerRes,
        PlayerDie2,
        PlayerDie3,
        PlayerDie4
    }
}
