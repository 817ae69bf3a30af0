/*
 * Three minigame focus states; ENABLED is 0, DISABLED 1 and RUNNING 2.
 */
namespace Minigame {
    public enum FocusStatus {
        ENABLED,
        DISABLED,
        RUNNING,
    }
}
