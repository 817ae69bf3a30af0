/*
 * Picks which pair of axes a quad tree's bounds lie in: XY, XZ or YZ. XY is 0 and so the default.
 */
namespace QuadTree {
    public enum QuadTreeBoundAlignment {
        XY,
        XZ,
        YZ,
    }
}
