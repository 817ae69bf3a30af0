namespace MatchDataConverter
{
    /// <summary>
    /// The member notes tie these ordinals to the server format. Append new members at the end so
    /// existing values keep their meaning.
    /// </summary>
    public enum FootballPlayerType
    {
        Unknown         ,//Last updated with Server v.1.0
        CPU             ,//Last updated with Server v.1.0
        LocalHuman      ,//Last updated with Server v.1.0
        RemoteHuman     ,//Last updated with Server v.1.0
    }

	public enum FootballMatchType
    {
        RegularMatch    ,//Last updated with Server v.1.0
        Training        ,//Last updated with Server v.1.0
        Tutorial        ,//Last updated with Server v.1.0
        Challenge       ,//Last updated with Server v.1.0
    }
}
