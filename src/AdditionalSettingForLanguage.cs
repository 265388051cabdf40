/*
 * Serializable per-language setting that pairs a language with a font size and a font file.
 */
using System;
using UnityEngine;

[Serializable]
public class AdditionalSettingForLanguage
{
    public Languages Language;
    public int FontSize;
    public Font FontFile;
}
