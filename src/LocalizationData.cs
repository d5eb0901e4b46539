using System;
using UnityEngine;

/// <summary>
/// Translation table: row 0 holds the keys (lang MULTI), each other row one language's texts in
/// the same order.
/// </summary>
public class LocalizationData : ScriptableObject
{
    [Serializable]
    public class Row
    {
        public Languages lang;
        public string[] values;
    }

    public Row[] data;

    public int LanguegesCount { get { return data.Length; } }
    public int KeysCount { get { return data[0].values.Length; } }
}
