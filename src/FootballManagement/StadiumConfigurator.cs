using System;
using ScheduledTraining;

namespace FootballManagement {
/// <summary>
/// Which stadium a game is played in.
/// </summary>
public class StadiumConfiguration {
  public string StadiumId;
  public StadiumConfiguration(string stadiumId) {
    StadiumId = stadiumId;
  }
}

/// <summary>
/// Matches are played in the street stadium; trainings, challenges and the tutorial in the indoor
/// training ground.
/// </summary>
public static class StadiumConfigurator {
  const string MATCH_STADIUM = "Stadio_street";
  const string TRAINING_STADIUM = "Stadio_indoor";

  public static StadiumConfiguration GenerateStadiumConfiguration(ScheduledMatch match) {
    return GenerateStadiumConfiguration(match.HomeTeam, match.AwayTeam);
  }
  public static StadiumConfiguration GenerateStadiumConfiguration(Team homeTeam, Team awayTeam) {
    return new StadiumConfiguration(MATCH_STADIUM);
  }
  public static StadiumConfiguration GenerateStadiumConfiguration(EnhancedTrainingData training) {
    return new StadiumConfiguration(TRAINING_STADIUM);
  }
  public static StadiumConfiguration GenerateStadiumConfiguration(ChallengeTrainingData challenge) {
    return new StadiumConfiguration(TRAINING_STADIUM);
  }
  public static StadiumConfiguration GenerateStadiumConfiguration(ScheduledTutorial.ScheduledTutorialData tutorial) {
    return new StadiumConfiguration(TRAINING_STADIUM);
  }
}
}
