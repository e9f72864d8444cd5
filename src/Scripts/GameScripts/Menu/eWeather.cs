//! 天気（イベントデータの数値をそのままキャストする / WeatherController の各 WeatherData に対応）
public enum eWeather {
  /// <summary>
  /// The numeric order must stay fixed because event data casts raw values to these entries.
  /// </summary>
  Noon,
  Night,
  Other_0,
  Other_1,
  Other_2,
  Other_3,
  Other_4,
}
