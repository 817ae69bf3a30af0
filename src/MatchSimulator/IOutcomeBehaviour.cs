/*
 * One-method contract for a behaviour that writes into the SimulationData it receives.
 */
namespace MatchSimulator {
	public interface IOutcomeBehaviour {
        void UpdateSimulationData(SimulationData simulationData);
    }
}
