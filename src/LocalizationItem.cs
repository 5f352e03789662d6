/// <summary>
/// One key and its translated text, copied into LocalizationManager's dictionary.
/// </summary>
[System.Serializable]
public class LocalizationItem
{
	public string key;
	public string value;
}
