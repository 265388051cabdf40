/*
 * Serializable per-language setting that pairs a language with a font file.
 */
using System;
using UnityEngine;

[Serializable]
public class AdditionalSettingForUIText
{
    public Languages Language;
    public Font FontFile;
}
