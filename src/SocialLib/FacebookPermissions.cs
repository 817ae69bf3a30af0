namespace SocialLib
{
	/// <summary>
	/// Names of the Facebook permissions the game asks for.
	/// </summary>
	public static class FacebookPermissions
	{
		public static class ExtendedPermissions
		{
			public const string publish_actions = "publish_actions";
		}
	}
}
