/// <summary>
/// Turns a text key into the text to show, e.g. LanguageManager.GetSnippet.
/// </summary>
public delegate string TranslationFunction(string key);
