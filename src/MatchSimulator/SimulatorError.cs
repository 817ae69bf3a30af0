namespace MatchSimulator
{
    /// <summary>
    /// Two success values separate an executed step from a response. Only the Error members report
    /// failure.
    /// </summary>
    public enum SimulatorError
    {
        NoErrorExecute              , //Last updated with MatchSimulator v1.0
        NoErrorResponse             , //Last updated with MatchSimulator v1.0
        ErrorBusy                   , //Last updated with MatchSimulator v1.0
        ErrorNotYetStarted          , //Last updated with MatchSimulator v1.0
    }
}
