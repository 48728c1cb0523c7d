/// <summary>
/// The only member returns a constant null.
/// </summary>
public static class NativeLanguage
{
  /// <summary>
  /// The native current language. Always null for now.
  /// We found out that Unity's automatic language change on iOS is enough for us.
  /// </summary>
  public static string currentLanguage { get { return null; } }
}
