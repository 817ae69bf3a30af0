namespace MatchSimulator
{
    /// <summary>
    /// The state a simulation passes from step to step.
    /// </summary>
    public class SimulationData
    {
    }
}
