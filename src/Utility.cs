using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Start-up settings, delayed level loads and the rarity-weighted draw.
/// </summary>
public static class Utility
{
    public static Color LightAzureColor
    {
        get { return new Color(0.6f, 0.85f, 1f); }
    }

    public static void SetFrameRate(int framesPerSecond)
    {
        Application.targetFrameRate = framesPerSecond;
    }

    /// <summary>
    /// Grows the managed heap by allocating a block once, then drops it for reuse.
    /// </summary>
    public static void PreAllocateMemory(int kilobytes)
    {
        byte[] block = new byte[kilobytes * 1024];
        block = null;
    }

    /// <summary>
    /// Uses the language when the localization data has it, else English.
    /// </summary>
    public static void SetGameLanguage(string language)
    {
        string[] known = Localization.knownLanguages;
        Localization.language = Array.IndexOf(known, language) >= 0 ? language : "English";
    }

    public static IEnumerator LoadLevelDelayed(int level, float seconds)
    {
        yield return new WaitForSeconds(seconds);
        Application.LoadLevel(level);
    }

    public static IEnumerator LoadLevelDelayed(string level, float seconds)
    {
        yield return new WaitForSeconds(seconds);
        Application.LoadLevel(level);
    }

    /// <summary>
    /// Index of an element drawn at random, weighted by rarity.
    /// </summary>
    public static int ChooseElementByRarity(List<LevelElement> elements)
    {
        return ChooseByRarity(elements.ConvertAll(x => x.Rarity), 1f);
    }

    /// <summary>
    /// Index drawn at random with weights 8, 4, 2, 1 from Common to Epic; the weights of the
    /// rarer ones are multiplied by rareScale.
    /// </summary>
    internal static int ChooseByRarity(List<ItemRarity> rarities, float rareScale)
    {
        List<float> weights = rarities.ConvertAll(r => (8f / (1 << (int)r)) * (r == ItemRarity.Common ? 1f : rareScale));
        float total = 0f;
        weights.ForEach(w => total += w);

        float pick = UnityEngine.Random.value * total;
        for (int i = 0; i < weights.Count - 1; i++)
        {
            pick -= weights[i];
            if (pick < 0f)
                return i;
        }

        return weights.Count - 1;
    }
}
