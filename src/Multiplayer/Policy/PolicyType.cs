/*
 * ReadWrite is pinned to 0, so it is the value of any uninitialized PolicyType field; ReadOnly is
 * 1.
 */
namespace Multiplayer.Policy {
	public enum PolicyType {
		ReadWrite = 0,
		ReadOnly,
	}
}
