/*
 * Names the head and body meshes. COUNT, at 2, equals the number of parts before it, so it can
 * size an array indexed by this enum.
 */
namespace PlayerBlendshape {
    public enum PlayerPartMesh {
        HEAD,
        BODY,
        COUNT,
    }
}
