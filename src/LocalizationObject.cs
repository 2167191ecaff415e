/*
 * Localizes a component's UILabels. At Start, each label's text is kept as its key, stored under
 * an empty file name (the default file) or a named file, and the text is replaced with the
 * translated string. Keeping the keys lets every later OnLocaleChanged translate them again.
 * OnLablesLocalized fires after each pass.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LocalizationObject : MonoBehaviour
{
    public UILabel[] Labels;

    public LocalizationObject.SCustomFileLabels[] customFileLabels;

    private Dictionary<string, Dictionary<UILabel, string>> mLocLabels;

    public event Action OnLablesLocalized;

    private void Start()
    {
        // The dictionary is created here, so AddLabel and SetLabelKey need Start to have run
        // first.
        this.mLocLabels = new Dictionary<string, Dictionary<UILabel, string>>();
        if (this.Labels != null && this.Labels.Length > 0)
        {
            for (int i = 0; i < this.Labels.Length; i++)
            {
                if (this.Labels[i] != null)
                {
                    // An empty file name lets GetStr fall back to the default file.
                    this.AddLabel(string.Empty, this.Labels[i]);
                }
            }
        }
        if (this.customFileLabels != null && this.customFileLabels.Length > 0)
        {
            for (int j = 0; j < this.customFileLabels.Length; j++)
            {
                SCustomFileLabels customFileLabel = this.customFileLabels[j];
                if (customFileLabel.labels != null)
                {
                    foreach (UILabel label in customFileLabel.labels)
                    {
                        if (label != null)
                        {
                            this.AddLabel(customFileLabel.fileName, label);
                        }
                    }
                }
            }
        }
        // The handler is subscribed after the first pass. OnDestroy removes it, because the
        // manager is a static singleton that stays alive after this component is gone.
        Singleton<LocalizationManager>.instance.OnLocaleChanged += this.UpdateLocalization;
        SaveCalls.Call(this.OnLablesLocalized);
    }

    public void AddLabel(string fileName, UILabel label)
    {
        this.SetLabelKey(fileName, label, label.text);
    }

    public void SetLabelKey(string fileName, UILabel label, string key)
    {
        Dictionary<UILabel, string> labelKeys;
        if (!this.mLocLabels.TryGetValue(fileName, out labelKeys))
        {
            labelKeys = new Dictionary<UILabel, string>();
            this.mLocLabels.Add(fileName, labelKeys);
        }
        // Setting a key again for the same label replaces the old key.
        labelKeys[label] = key;
        label.text = Singleton<LocalizationManager>.instance.GetStr(fileName, key);
    }

    public void UpdateLocalization()
    {
        LocalizationManager localization = Singleton<LocalizationManager>.instance;
        foreach (KeyValuePair<string, Dictionary<UILabel, string>> fileNameLabel in this.mLocLabels)
        {
            foreach (KeyValuePair<UILabel, string> labelKey in fileNameLabel.Value)
            {
                // Each stored key is looked up again, so the label text follows the new locale.
                labelKey.Key.text = localization.GetStr(fileNameLabel.Key, labelKey.Value);
            }
        }
        SaveCalls.Call(this.OnLablesLocalized);
    }

    private void OnDestroy()
    {
        Singleton<LocalizationManager>.instance.OnLocaleChanged -= this.UpdateLocalization;
    }

    [Serializable]
    public struct SCustomFileLabels
    {
        public string fileName;

        public UILabel[] labels;
    }
}
