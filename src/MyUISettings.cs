/*
 * Singleton registry of UIFont objects keyed by name. setFontStyle adds fonts and getFontByName
 * looks them up, falling back to the font stored under defaultFontName. dispose destroys and
 * removes either the listed fonts or all of them. The static constructor creates the instance, and
 * the instance getter also creates one if the field is null.
 */
using UnityEngine;
using System.Collections.Generic;
public class MyUISettings
{
    public const string defaultFontName = "heiti_font";
    #region Singleton

    static MyUISettings _instance;

    static MyUISettings()
    {
        if (null == _instance)
        {
            _instance = new MyUISettings();
        }
    }

    public static MyUISettings instance
    {
        get
        {
            if (null != _instance)
            {
                return _instance;
            }
            return _instance = new MyUISettings();
        }
    }
    #endregion

    #region 字体

    private Dictionary<string, UIFont> _fontStyleDic = new Dictionary<string, UIFont>();
    /// <summary>
    /// 如果fontName为空，则以font.name作为key
    /// </summary>
    /// <param name="fontName"></param>
    /// <param name="font"></param>
    public void setFontStyle(string fontName, UIFont font)
    {
        if (font == null)
        {
            return;
        }
        fontName = string.IsNullOrEmpty(fontName) ? font.name : fontName;

        if (string.IsNullOrEmpty(fontName) == false)
        {
            // Dictionary.Add throws ArgumentException for a name that is already present. Each
            // name can therefore be registered only once until it is disposed.
            _fontStyleDic.Add(fontName, font);
        }
    }

    /// <summary>
    /// 如果指定的fontName不存在，则返回默认字体
    /// </summary>
    /// <param name="fontName"></param>
    /// <returns></returns>
    public UIFont getFontByName(string fontName)
    {
        if (!string.IsNullOrEmpty(fontName))
        {
            UIFont font = null;

            if (_fontStyleDic.TryGetValue(fontName, out font))
            {
                return font;
            }
        }
        // The indexer throws KeyNotFoundException if no font was registered under defaultFontName.
        // This happens for a null, empty or unknown name.
        return _fontStyleDic[defaultFontName];
    }

    /// <summary>
    /// 如果list为空则全部释放
    /// </summary>
    /// <param name="list"></param>
    public void dispose(List<string> list = null)
    {
        if (_fontStyleDic != null)
        {
            foreach (KeyValuePair<string, UIFont> pair in _fontStyleDic)
            {
                string key = pair.Key;
                if (list == null || list.Contains(key))
                {
                    if (pair.Value != null)
                    {
                        // Fonts are destroyed during the loop but removed only after it. Changing
                        // the dictionary inside the foreach would break the enumeration.
                        Object.Destroy(pair.Value);
                    }
                }
            }
            if (list == null)
            {
                _fontStyleDic.Clear();
            }
            else
            {
                for (int i = 0; i < list.Count; ++i)
                {
                    // Names in the list that are not registered are ignored by Remove.
                    _fontStyleDic.Remove(list[i]);
                }
            }
        }
    }
    #endregion
}
