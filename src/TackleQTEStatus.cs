/// <summary>
/// Where a tackle quick-time event stands: not yet answered, or answered in time or not.
/// </summary>
public enum TackleQTEStatus
{
	Waiting,
	Success,
	Failure
}
