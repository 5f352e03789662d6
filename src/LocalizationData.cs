/// <summary>
/// JSON root holding the key/value list that LocalizationManager reads.
/// </summary>
[System.Serializable]
public class LocalizationData
{
	public LocalizationItem[] items;
}
