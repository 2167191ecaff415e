/*
 * Scene-wide label localizer that LocalizationManager finds through the "LocalizationScene" tag;
 * all of its labels read from the default file. Awake records each label's text as its key and
 * Start translates them. UpdateLocalization repeats the translation and then calls the listeners
 * added through AddListener.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LocalizationScene : MonoBehaviour
{
    private const string LOC_SCENE_TAG = "LocalizationScene";

    public UILabel[] Labels;

    /// <summary>
    /// Maps each label to its key, which is the label's text at the moment it was recorded.
    /// </summary>
    private Dictionary<UILabel, string> m_LocLabels;

    private Action m_OnLocalize;

    private bool m_Started;

    public LocalizationScene()
    {
        this.m_Started = false;
        this.m_LocLabels = new Dictionary<UILabel, string>();
    }

    private void Awake()
    {
        // Labels must be assigned; only null entries inside it are skipped.
        for (int i = 0; i < this.Labels.Length; i++)
        {
            if (this.Labels[i] != null)
            {
                this.m_LocLabels[this.Labels[i]] = this.Labels[i].text;
            }
        }
    }

    public void AddLabel(UILabel label)
    {
        this.SetLabelKey(label, label.text);
    }

    public void AddListener(Action callback)
    {
        this.m_OnLocalize += callback;
    }

    public void RemoveListener(Action callback)
    {
        this.m_OnLocalize -= callback;
    }

    private void Start()
    {
        this.m_Started = true;
        this.UpdateLocalization();
    }

    public void SetLabelKey(UILabel label, string key)
    {
        this.m_LocLabels[label] = key;
        // Before Start, only the key is stored; Start then translates all stored keys at once.
        if (this.m_Started)
        {
            label.text = Singleton<LocalizationManager>.instance.GetStr(string.Empty, key);
        }
    }

    public void UpdateLocalization()
    {
        LocalizationManager localization = Singleton<LocalizationManager>.instance;
        foreach (KeyValuePair<UILabel, string> labelKey in this.m_LocLabels)
        {
            labelKey.Key.text = localization.GetStr(string.Empty, labelKey.Value);
        }
        if (this.m_OnLocalize != null)
        {
            this.m_OnLocalize();
        }
    }

    public static LocalizationScene TryToFindInScene()
    {
        // Returns null when no object carries the tag, or when that object has no
        // LocalizationScene component.
        GameObject gameObjectWithTag = GameObject.FindGameObjectWithTag(LocalizationScene.LOC_SCENE_TAG);
        if (gameObjectWithTag == null)
        {
            return null;
        }
        return gameObjectWithTag.GetComponent<LocalizationScene>();
    }
}
