using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Types a line into the Text on this object, a few letters a frame, then calls back.
/// </summary>
[RequireComponent(typeof(Text))]
public class TypeWriterEffect : MonoBehaviour
{
    /// <summary>
    /// Letters per second.
    /// </summary>
    public float speed = 20f;

    private Text m_text;
    private string m_word;
    private float m_time;
    private Action m_onComplete;
    private bool m_typing;

    public void OnStart(string word, Action onComplete = null)
    {
        m_text = GetComponent<Text>();
        m_word = word ?? string.Empty;
        m_onComplete = onComplete;
        m_time = 0f;
        m_typing = true;
        m_text.text = string.Empty;
    }

    /// <summary>
    /// Shows the whole line at once; false when no line was being typed.
    /// </summary>
    public bool OnFinish()
    {
        if (!m_typing)
        {
            return false;
        }
        m_typing = false;
        m_text.text = m_word;
        if (m_onComplete != null)
        {
            m_onComplete();
        }
        return true;
    }

    public void CleanWord()
    {
        m_typing = false;
        m_word = string.Empty;
        GetComponent<Text>().text = string.Empty;
    }

    private void Update()
    {
        if (!m_typing)
        {
            return;
        }
        m_time += Time.deltaTime;
        int count = Mathf.Min(m_word.Length, (int)(m_time * speed));
        m_text.text = m_word.Substring(0, count);
        if (count >= m_word.Length)
        {
            OnFinish();
        }
    }
}
