/*
 * Facebook is the one social network listed. The picture type enum pins every value, from DEFAULT
 * at 0 to LARGE at 4, so reordering its members keeps their numbers.
 */
namespace SocialLib
{
    public enum SocialNetwork
    {
        Facebook,
    }

	public enum FacebookProfilePictureTypeEnum{
		DEFAULT = 0,
		SQUARE = 1,
		SMALL = 2,
		NORMAL = 3,
		LARGE = 4,
	} 

}
