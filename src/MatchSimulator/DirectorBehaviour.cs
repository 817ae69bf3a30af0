/*
 * Declares the contract that a director's behaviour implements to run a match simulation over a
 * list of actors, plus a two-state enum. The methods cover checking the configuration, building
 * match and simulation data through out parameters, beginning, continuing and ending the
 * simulation, and updating the match data. ContinueSimulation reports each step as a
 * SimulatorError. Every method except the two Create methods also receives the Director itself.
 */
using System.Collections.Generic;

namespace MatchSimulator
{
    public interface IDirectorBehaviour
    {
        bool CheckConfiguration( Director self, List<Actor> actors );
        void CreateMatchData( out BaseMatchData matchData, List<Actor> actors );
        void CreateSimulationData( out SimulationData simulationData, List<Actor> actors );

        void BeginSimulation( Director self, List<Actor> actors );

        /// <summary>
        /// simulationData is passed by ref, so an implementation may replace the caller's instance
        /// instead of only changing it; UpdateData does the same with matchData.
        /// </summary>
        SimulatorError ContinueSimulation( Director self, BaseMatchData matchData, List<Actor> actors, ref SimulationData simulationData );

        void EndSimulation( Director self );
        
        void UpdateData(Director self, ref BaseMatchData matchData, SimulationData simulationData);
    }

    public enum DirectorInternalStatus
    {
        NoWaitingActor      ,
        WaitingActor        ,
    }


}
