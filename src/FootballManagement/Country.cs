using System;

namespace FootballManagement {
/// <summary>
/// The football confederations a country or competition belongs to; Global is none in particular.
/// </summary>
public enum FootballConfederation {
  UEFA,
  CONCACAF,
  CONMEBOL,
  AFC,
  OFC,
  CAF,
  Global
}

public class CountryData {
  public string Name;
}

/// <summary>
/// A country of the career world.
/// </summary>
public class Country {
  public CountryData Data { get; private set; }
  public Country(CountryData data) {
    Data = data;
  }
}
}
