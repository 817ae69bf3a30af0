/*
 * One-method contract for a phase behaviour; Execute receives the data and a callback that takes a
 * SimulationData.
 */
using System;

namespace MatchSimulator
{
    public interface IPhaseBehaviour
    {
        void Execute(Phase self, Action<SimulationData> responseCallback, SimulationData simulationData);
    }
}
