/*
 * Loads the key=value lines once, when the class first initializes, and returns the text stored
 * for a key.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Serves the text templates of StreamingAssets/localization.txt, one key=value a line.
/// </summary>
public class LocalizationManager
{
    public static readonly LocalizationManager Instance = new LocalizationManager();

    private readonly Dictionary<string, string> values = new Dictionary<string, string>();

    private LocalizationManager()
    {
        foreach (string line in File.ReadAllLines(Path.Combine(Application.streamingAssetsPath, "localization.txt")))
        {
            // Splits at the first '=' only, so a value may contain '='; a repeated key keeps its
            // last value.
            string[] pair = line.Split('=', 2);
            values[pair[0]] = pair[1];
        }
    }

    public string GetLocalizedValue(string key)
    {
        // An unknown key comes back unchanged.
        return values.GetValueOrDefault(key, key);
    }
}
