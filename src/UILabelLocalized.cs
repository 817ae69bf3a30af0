/// <summary>
/// A label whose text is the language text of dictionaryKey.
/// </summary>
public class UILabelLocalized : UILabel
{
    public string dictionaryKey = string.Empty;

    void Start()
    {
        if (dictionaryKey != string.Empty) setKey(dictionaryKey);
    }

    public void setKey(string key)
    {
        dictionaryKey = key;
        text = LanguageLabelManager.Instance().GetText(key);
    }
}
