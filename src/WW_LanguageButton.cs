/*
 * Awake renames the object, so inherited actions fire as LanguageButton, LanguageButtonHover and
 * LanguageButtonCancel.
 */
using UnityEngine;

public class WW_LanguageButton : WW_Button
{
    public string Language;
        
    public void Awake()
    {
        gameObject.name = "LanguageButton";
    }
}
