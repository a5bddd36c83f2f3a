/*
 * Holds the word list in m_words, which LoadWordFile replaces. CheckString and Filter both scan
 * every word in longest-first order, using case-insensitive ordinal matching.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 敏感词：词库为文本，一行一个词（Resources/SensitiveWord，热更后为 config/source 下的 SensitiveWord）。
/// CheckString 判断是否含敏感词（不分大小写），Filter 把敏感词替换为同长度的 *。
/// </summary>
public class SensitiveWordMgr : Singleton<SensitiveWordMgr>
{
    private List<string> m_words = new List<string>();

    /// <summary>载入词库，替换原有词库</summary>
    public void LoadWordFile(string text)
    {
        m_words.Clear();
        if (string.IsNullOrEmpty(text))
        {
            return;
        }
        // Trim also strips the \r left by CRLF line ends.
        foreach (string line in text.Split('\n'))
        {
            string word = line.Trim();
            // Duplicates are compared case-sensitively, so "Ab" and "ab" are both kept.
            if (word.Length > 0 && !m_words.Contains(word))
            {
                m_words.Add(word);
            }
        }
        // 长词优先，替换时整词替换
        m_words.Sort((a, b) => b.Length.CompareTo(a.Length));
    }

    public bool CheckString(string str)
    {
        if (string.IsNullOrEmpty(str))
        {
            // Null or empty text never matches.
            return false;
        }
        foreach (string word in m_words)
        {
            if (str.IndexOf(word, StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return true;
            }
        }
        return false;
    }

    public string Filter(string str)
    {
        if (string.IsNullOrEmpty(str))
        {
            return str;
        }
        foreach (string word in m_words)
        {
            int index = str.IndexOf(word, StringComparison.OrdinalIgnoreCase);
            while (index >= 0)
            {
                // Each match becomes as many asterisks as the word's length, so the string length
                // and later indices stay unchanged.
                str = str.Substring(0, index) + new string('*', word.Length) + str.Substring(index + word.Length);
                // Searching resumes after the mask. Example: with "abc" and "ab" loaded, "xabcx"
                // becomes "x***x", and "ab" then finds nothing.
                index = str.IndexOf(word, index + word.Length, StringComparison.OrdinalIgnoreCase);
            }
        }
        return str;
    }
}
