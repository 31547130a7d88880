/*
 * Each time the label is enabled while Chinese is the current language, it switches to the shared
 * Chinese font at two points below its starting size; otherwise it puts back the font and size
 * captured in Awake.
 */
using UnityEngine;

public class FontLocalizer : MonoBehaviour
{
	private UILabel _label;
	private Font _initialFont;
	private int _initialFontSize;

	private void Awake()
	{
		_label = GetComponent<UILabel>();
		_initialFont = _label.trueTypeFont;
		_initialFontSize = _label.fontSize;
	}

	private void OnEnable()
	{
		if (Localization.instance.currentLanguage.Equals("Chinese"))
		{
			_label.trueTypeFont = GameData.Current.ChineseFont;
			_label.fontSize = _initialFontSize - 2;
		}
		else if (_label.trueTypeFont != _initialFont)
		{
			// Reached only when the font was swapped earlier, so labels that were never swapped
			// keep their size as it is.
			_label.trueTypeFont = _initialFont;
			_label.fontSize = _initialFontSize;
		}
	}
}
