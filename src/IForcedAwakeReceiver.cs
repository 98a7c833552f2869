/// <summary>
/// A component that ForceAwakeCaller wakes before its object is first activated.
/// </summary>
public interface IForcedAwakeReceiver
{
    void ForcedAwake();
}
