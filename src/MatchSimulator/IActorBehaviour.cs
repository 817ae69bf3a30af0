/*
 * Declares what an actor's behaviour implements: binding a name-keyed command map and a notify
 * callback, beginning and ending with the simulation, and executing or updating against
 * SimulationData.
 */
using System;
using System.Collections.Generic;

namespace MatchSimulator
{
	public interface IActorBehaviour
    {
        void Bind(Dictionary<string, BCMD> commands);

        void BindNotifyCallback(Action<ActorBehaviourNotify> onBehaviourNotify);

        void BeginSimulation(Actor self);

        void EndSimulation(Actor self);

        void Execute(Actor self, SimulationData simulationData);
        void UpdateData(Actor self, SimulationData simulationData);
    }
}
