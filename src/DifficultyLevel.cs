/// <summary>
/// Values that change with the chosen difficulty.
/// </summary>
public class DifficultyLevel
{
    public float motherSpd;
    public float enteranceDelay;
}
