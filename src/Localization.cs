/*
 * Looks up translated strings in key/value text resources stored in a folder per language, and
 * caches each parsed file in the static files dictionary under its file name. A lookup loads and
 * parses a file on first use through chackForFile and loadLocalizationFile, then returns the
 * value, or the token itself if none is found. The language code comes from the current culture or
 * the system language, and falls back to DEFAULT_LANGUAGE when that folder lacks the default file.
 * setLanguageCode empties the cache so that later lookups reload. Parsing strips comments and then
 * reads one quoted key = quoted value pair per line.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Localization  { 
	
	/// <summary>
	/// Keyed by file name only, not by language, which is why setLanguageCode clears it.
	/// </summary>
	public static Dictionary<string, Dictionary<string, string>> files = new Dictionary<string, Dictionary<string, string>>();
	
	/// <summary>
	/// Sentinel meaning no language has been chosen yet.
	/// </summary>
	private const string UNDEFINED = "none";
	private const string SEPARATOR = "=";
	/// <summary>
	/// The double quote that delimits keys and values in a line.
	/// </summary>
	private const string COMA = "\"";
	
	private static string _langCode = UNDEFINED;
	
	/// <summary>
	/// Replaces any cached pairs for fileName with pairs parsed from data without loading a
	/// resource; a later setLanguageCode clears them.
	/// </summary>
	public static void setFile(string fileName, string data) {
		parcePropertyFile(fileName, data);
	}
	
	public static string getLocalizedString (string token) {
		return getLocalizedString(LocalizationSettings.DEFAULT_LANG_FILE, token);
	}
	
	/// <summary>
	/// A missing key returns the token unchanged; if the resource does not exist, nothing is
	/// cached, so each lookup tries to load it again.
	/// </summary>
	public static string getLocalizedString (string file, string token) {
		chackForFile(file);

		if(files.ContainsKey(file) && files[file].ContainsKey(token)) {
			return files[file][token];
		}
		
		return token;
	}
	
	public static void setLanguageCode(string code) {
		_langCode = code;
		files.Clear();
	}
	
	public static string getLanguageCode () {
		// Resolves the code once and stores it in _langCode.
		if(_langCode.Equals(UNDEFINED)) {
			_langCode = converSystemLangToCode(Application.systemLanguage);
		}
		
		if(!isLangExists(_langCode)) {
			_langCode = LocalizationSettings.DEFAULT_LANGUAGE;
			Debug.LogWarning("Language with code "+ _langCode + " not found. Default Language will be used");
		}
		
		return _langCode;
	}
	
	public static string converSystemLangToCode (SystemLanguage lang) {
		
	// The culture is checked first; SystemLanguage is used only when the culture is not one of
	// these nine, and any language not listed gives "en".
	if(System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "fr")
		{
			return "fr";
		}
		if(System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "es")
		{
			return "es";
		}
		if(System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "de")
		{
			return "de";
		}
		if(System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "it")
		{
			return "it";
		}
		if(System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "pt")
		{
			return "pt";
		}
		if(System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "nl")
		{
			return "nl";
		}
		if(System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "hu")
		{
			return "hu";
		}
		if(System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "sv")
		{
			return "sv";
		}
		if(System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "no")
		{
			return "no";
		}
		
		switch(lang) {
			case SystemLanguage.Spanish :
				return "es";
			//	-------
			case SystemLanguage.French :
				return "fr";
				
			//	-------
			case SystemLanguage.German :
				return "de";
			
			//	-------
			case SystemLanguage.Italian :
				return "it";

			//	-------
			case SystemLanguage.Hungarian :
				return "hu";
				
			//	-------
			case SystemLanguage.Portuguese :
				return "pt";

			//	-------
			case SystemLanguage.Swedish :
				return "sv";
			//	-------
			case SystemLanguage.Norwegian :
				return "no";
			//	-------
			case SystemLanguage.Dutch :
				return "nl";
			//	-------
			case SystemLanguage.Japanese :
				return "ja";
			//	-------
			case SystemLanguage.ChineseSimplified :
				// These codes contain a slash, so their resources sit in nested folders, such as
				// Localization/zh/simp/Default.
				return "zh/simp";
			//	-------
			case SystemLanguage.ChineseTraditional :
				return "zh/trad";
			//	-------
			case SystemLanguage.Russian :
				return "ru";
			//	-------
			case SystemLanguage.Korean :
				return "ko";
		}
		
		return "en";
	}
	
	public static Texture getLocalizedTexture(String textureName) {
		// Builds a path such as GENERAL_PATH + "fr/" + textureName and returns null when no
		// matching resource exists.
		return Resources.Load(LocalizationSettings.GENERAL_PATH+getLanguageCode()+ "/" + textureName ) as Texture2D;
	}
	
	public static Sprite getLocalizedSprite(String textureName) {
		return Resources.Load<Sprite>(LocalizationSettings.GENERAL_PATH+getLanguageCode()+ "/" + textureName ) ;
	}
	

	/// <summary>
	/// A language counts as available only if its folder holds the default file.
	/// </summary>
	public static bool isLangExists(string code) {
		TextAsset data = Resources.Load( LocalizationSettings.GENERAL_PATH+code+  "/" + LocalizationSettings.DEFAULT_LANG_FILE ) as TextAsset;
		if(data != null) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns the raw field, which is still "none" before any resolution.
	/// </summary>
	public static string langCode {
		get {
			return _langCode;
		}
	}

	//================================================================
	private static void chackForFile(string file) {
		if(!files.ContainsKey(file)) {
			loadLocalizationFile(file);
		}
	}
	
	private static void loadLocalizationFile(string file) {
		
		if(_langCode.Equals(UNDEFINED)) {
			_langCode = converSystemLangToCode(Application.systemLanguage);
		}
		
		if(!isLangExists(_langCode)) {
			_langCode = LocalizationSettings.DEFAULT_LANGUAGE;
			Debug.LogWarning("Language with code "+ _langCode + " not found. Default Language will be used");
		}
		
		TextAsset data = Resources.Load( LocalizationSettings.GENERAL_PATH+_langCode+  "/" + file ) as TextAsset;
		
		// A missing file leaves the cache without that file.
		if(data == null) {
			return;
		}
		
		parcePropertyFile(file, data.text);
	}
	
	//================================================================
	private static void parcePropertyFile(string file, string data) {
		
		// Existing pairs for the file are discarded rather than merged.
		if (files.ContainsKey(file)) {
			files[file] = new Dictionary<string, string>();
		}else {
			files.Add(file, new Dictionary<string, string>());
		}
		
		string pair;
		string text = deleteComents(data);
		// Splits the text at each newline while both a newline and "=" remain; the remainder is
		// parsed if it contains "=", and lines without "=" are skipped in parcePair.
		while (text.IndexOf("\n") != -1 && text.IndexOf(SEPARATOR) != -1) {
			pair = text.Substring(0,text.IndexOf("\n")) ;
			parcePair(file, pair);
			
			int startNext = text.IndexOf("\n")+1;
			int newLength = text.Length - startNext;
			text = text.Substring(startNext, newLength);
		}
		
		if (text.IndexOf(SEPARATOR)!= -1) {
			parcePair(file, text);
		}
		
	}
	
	private static void parcePair(string file, string pair) {
		int index = pair.IndexOf(SEPARATOR);
		if(index == -1) {
			return;
		}
		
		// Splits at the first "=", so any later "=" stays in the value.
		string key = pair.Substring(0, index );
		string value = pair.Substring(index+1, pair.Length-index-1) ;
		
		// Keeps the text between the first and last quote; a line such as "title" = "Hi\nthere"
		// gives key title and a value with a real line break. A side with no quote makes Substring
		// throw.
		int startIndex = key.IndexOf(COMA)+1;
		int endIndex = key.LastIndexOf(COMA);
		key = key.Substring(startIndex, endIndex -startIndex);
		
		startIndex = value.IndexOf(COMA)+1;
		endIndex = value.LastIndexOf(COMA);
		value = value.Substring(startIndex, endIndex -startIndex).Replace("\\n", "\n");

		// Dictionary.Add throws if a key appears twice in one file.
		files[file].Add(key.Trim(), value.Trim());
	}
	
	private static string deleteComents(string text) {
		// Line comments are removed up to, but not including, the line break, so the line
		// structure is kept.
		text = deletePatern(text, "//", "\n");
		text = deletePatern(text, "/*", "*/");
		return text;
	}
	
	private static string deletePatern(string text, string startPatern, string endPatern) {
		// Removes from the start pattern up to the end pattern. If there is no end pattern,
		// everything from the start pattern onward is cut off. A start pattern inside a quoted
		// value, such as the "//" of a web address, is kept.
		int from = 0;
		while(text.IndexOf(startPatern, from) != -1) {
			int startComment = text.IndexOf(startPatern, from);
			int lineStart = text.LastIndexOf("\n", startComment) + 1;
			if (text.Substring(lineStart, startComment - lineStart).Split('"').Length % 2 == 0) {
				from = startComment + startPatern.Length;
				continue;
			}
			
			string newLine = text.Substring(0, startComment);
			string lastPart = text.Substring(startComment, text.Length - startComment);
			
			int endIndex = lastPart.IndexOf(endPatern);
			if(endIndex!=-1) {
				newLine = newLine + lastPart.Substring(endIndex, lastPart.Length - endIndex);
			}
			
			text = newLine;
		}
		return text;
	}
}
