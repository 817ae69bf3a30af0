/*
 * Converts between game types and plain strings: confederations to region names and back, a
 * country to its data name, and a competition to a league code from "1" to "5". Each method works
 * only on its argument, so they can be called in any order. Unlisted inputs fall back to defaults
 * instead of failing: an empty string when converting to text, and Global for unknown region
 * names.
 */
using FootballManagement;
using System.Collections.Generic;

public static class ContractConverter
{
    private static Dictionary<string, int> lookupTable;

    public static string ConfederationConverter(FootballConfederation confederation)
    {
        // Stays empty for any enum value not listed below, so callers get an empty string rather
        // than an exception.
        var result = string.Empty;

        switch (confederation)
        {
            case FootballConfederation.UEFA:
                result = "Europe";
                break;
            case FootballConfederation.CONCACAF:
                result = "NorthAmerica";
                break;
            case FootballConfederation.CONMEBOL:
                result = "SouthAmerica";
                break;
            case FootballConfederation.AFC:
                result = "Asia";
                break;
            case FootballConfederation.OFC:
                result = "Oceania";
                break;
            case FootballConfederation.CAF:
                result = "Africa";
                break;
            case FootballConfederation.Global:
                result = "Global";
                break;
        }

        return result;
    }

    public static FootballConfederation ConfederationConverter(string confederation)
    {
        // This default also covers null and unknown names; string switches are case-sensitive, so
        // "europe" maps to Global, not UEFA.
        var result = FootballConfederation.Global;

        switch (confederation)
        {
            case "Europe":
                result = FootballConfederation.UEFA;
                break;
            case "NorthAmerica":
                result = FootballConfederation.CONCACAF;
                break;
            case "SouthAmerica":
                result = FootballConfederation.CONMEBOL;
                break;
            case "Asia":
                result = FootballConfederation.AFC;
                break;
            case "Oceania":
                result = FootballConfederation.OFC;
                break;
            case "Africa":
                result = FootballConfederation.CAF;
                break;
            case "Global":
                result = FootballConfederation.Global;
                break;
        }

        return result;
    }

    public static string CountryConverter(Country iConutry)
    {
        return iConutry.Data.Name;
    }

    public static Country CountryConverter(string iName)
    {
        return null;
    }

    public static string LeagueConverter(CompetitionData competition)
    {
        var result = string.Empty;

        // Street leagues take codes 4 and 5: level 1 gives "4", and every other level, including 0
        // or 3, gives "5". The competition must not be null.
        if (competition.Type == CompetitionType.StreetLeague)
        {
            if (competition.Level == 1)
            {
                result = "4";
            }
            else
            {
                result = "5";
            }
        }
        else
        {
            // Other competition types use their level as the code for levels 1 to 3; level 0 or 4
            // and above leaves the result empty.
            switch (competition.Level)
            {
                case 1:
                    result = "1";
                    break;
                case 2:
                    result = "2";
                    break;
                case 3:
                    result = "3";
                    break;
            }   
        }

        return result;
    }

    public static CompetitionData LeagueConverter(string competition)
    {
        return null;
    }
}
