/*
 * Six schema behaviour kinds numbered 0 to 5, with Intercept last at 5.
 */
namespace Schema {
    public enum SchemaBehaviourType {
        FreeKick,
        Training,
        ManMarking,
        GoalkeeperPos,
        Gameboard,
        Intercept
    }
}
