using System.Collections.Generic;

/// <summary>
/// Sensitive-word filter. The words come from the configs "role" (type ROLE, chat and other text) and
/// "roleName" (type ROLE_NAME, names), each a list of words (RoleConfigData); a list is read on first
/// use after its config has loaded. Words match without regard to case.
/// </summary>
public class FilterText
{
    public const int ROLE = 0;
    public const int ROLE_NAME = 1;

    private static FilterText _instance;
    private Dictionary<int, List<string>> wordDic = new Dictionary<int, List<string>>();
    public string[] loadingMsg;

    public static FilterText GetInstance()
    {
        if (_instance == null)
        {
            _instance = new FilterText();
        }
        return _instance;
    }

    private List<string> getWords(int type)
    {
        List<string> words;
        if (!wordDic.TryGetValue(type, out words))
        {
            RoleConfigData data = ConfigManager.getInstance().getConfig(type == ROLE_NAME ? "roleName" : "role") as RoleConfigData;
            if (data == null || data.list == null)
            {
                return new List<string>();
            }
            words = data.list.FindAll(w => !string.IsNullOrEmpty(w));
            wordDic[type] = words;
        }
        return words;
    }

    /// <summary>
    /// Each word found is replaced by as many '*'.
    /// </summary>
    public string GetFilterStr(string str, int type)
    {
        List<string> words = getWords(type);
        if (string.IsNullOrEmpty(str))
        {
            return str;
        }
        foreach (string w in words)
        {
            int i = 0;
            while ((i = str.IndexOf(w, i, System.StringComparison.OrdinalIgnoreCase)) != -1)
            {
                str = str.Substring(0, i) + new string('*', w.Length) + str.Substring(i + w.Length);
                i += w.Length;
            }
        }
        return str;
    }

    /// <summary>
    /// True when str holds a word of the list, or, with checkSymbol (names), any character that is
    /// not a letter or a digit.
    /// </summary>
    public bool IsInvalid(string str, bool checkSymbol, int type)
    {
        if (string.IsNullOrEmpty(str))
        {
            return false;
        }
        if (checkSymbol)
        {
            foreach (char c in str)
            {
                if (!char.IsLetterOrDigit(c))
                {
                    return true;
                }
            }
        }
        foreach (string w in getWords(type))
        {
            if (str.IndexOf(w, System.StringComparison.OrdinalIgnoreCase) != -1)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Display width of str: a wide (CJK) character counts 1, any other 0.5.
    /// </summary>
    public float GetWeightt(string str)
    {
        float weight = 0;
        foreach (char c in str)
        {
            weight += c > 0xFF ? 1f : 0.5f;
        }
        return weight;
    }
}
