/*
 * Loads a translation table once from a text resource and serves strings by key. LoadLanguage maps
 * the system language to a code, finds that code's column, and parses each key=value line or
 * multi-column line into a static Hashtable. GetText loads on demand and falls back to the key
 * itself. Once setTextTable or a load has made the table non-null, LoadLanguage returns without
 * reading the resource again.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System;
public class LocalizedString {

	private static Hashtable textTable;

	public static bool isLoaded = false;

	public static bool LoadLanguage() {
		if ( textTable != null ) {
			return true;
		}
		SystemLanguage lang = Application.systemLanguage;
		
		string language = "en";

		// Languages not listed here, Dutch included, fall back to English.
		switch (lang) {
				case SystemLanguage.Chinese:    language = "zh-Hant";    break;
				case SystemLanguage.Dutch:      language = "en";    break;
				case SystemLanguage.English:    language = "en";    break;
				case SystemLanguage.French:     language = "fr";    break;
				case SystemLanguage.German:     language = "de";    break;
				case SystemLanguage.Italian:    language = "it";    break;
				case SystemLanguage.Japanese:   language = "ja";    break;
				case SystemLanguage.Korean:     language = "ko";    break;
				case SystemLanguage.Portuguese: language = "pt-br"; break;
				case SystemLanguage.Russian:    language = "ru";    break;
				case SystemLanguage.Spanish:    language = "es";    break;
				case SystemLanguage.Thai:       language = "th";    break;
				case SystemLanguage.Turkish:    language = "tr";    break;
		
			    default: language = "en"; break;
		}
		
		string file = "String/LocalizableString";
		
		// The order of this array must match the column order in the resource file, because a
		// code's column index is derived from its position here.
		string[] languages = {"en", "it", "fr", "de", "es", "pt-br", "tr", "ru", "ja", "ko", "zh-Hant", "th", };
		
		TextAsset textAsset = (TextAsset)Resources.Load(file, typeof(TextAsset));
		
		if ( textAsset == null ) {
			Debug.Log (file+" file not found.");
			return false;
		}
		
		
		if (textTable == null) {
			textTable = new Hashtable();
		}
		
		textTable.Clear();
		
		// Columns 0 and 1 come before the translations, so the first code maps to column 2; for
		// example, fr is at position 2 and gives column 4.
		int langCol = 2;
		
		foreach ( string s in languages ) {
			if ( s == language ) {
				break;
			}
			langCol++;
		}
		
		StringReader reader = new StringReader (textAsset.text);   
        string line;
        char[] whitespace = new char[] { ' ', '"' };
		
		while ( ( line = reader.ReadLine() ) != null ) {
            if (line == null) {
                break;
            }
			// Splitting on = means that a value which itself contains = produces more items and is
			// read as a multi-column line.
			string[] items = line.Split('=');
			
			if ( items.Length < 2 ) {continue;}
			
			string key, val;
			
			if ( items.Length == 2 ) {
				
				// Spaces and double quotes are stripped from both ends, and literal backslash-n
				// sequences become real line breaks.
				key = items[0].Trim(whitespace);
				val = items[1].Trim(whitespace);
				val = val.Replace("\\n", "\n");
				
				if ( key != null && val != null && key != string.Empty ) {
					// When a key appears more than once, the first occurrence is kept.
					if ( ! textTable.ContainsKey(key) ){
						textTable.Add (key, val);
					}
				}
				else {
					continue;
				}
			} else {
				
				key = items[0].Trim(whitespace);
				// A row too short to reach the chosen column yields an empty value, and so does an
				// empty cell.
				val = langCol < items.Length ? items[langCol].Trim(whitespace) : string.Empty;
				
				// fallback to English if translation not available
				if ( val == string.Empty ) {
					// Column 2 holds the English text, which fills in any missing translation.
					val = items[2].Trim(whitespace);
				}
				
				val = val.Replace("\\n", "\n");
				
				if ( key != null && val != null && key != string.Empty ) {
					if ( ! textTable.ContainsKey(key) ){
						textTable.Add (key, val);
					}
				}
				else {
					continue;
				}
			}
		}
		
		reader.Close();
		return true;
	}	

	
	public static string GetText (string key) {
		LoadLanguage();
		// A missing key returns the key itself, so untranslated labels show their key text.
		if ( textTable.ContainsKey(key) ) {
			return (string)textTable[key];
		} else {
			return key;
		}
	}
	/// <summary>
	/// Repeats the same language mapping as LoadLanguage, so the two switches must be kept in step.
	/// </summary>
	public static string getLanguage ()
	{
	SystemLanguage lang = Application.systemLanguage;	
		string language = "en";
		
		switch (lang) {
		case SystemLanguage.Chinese:    language = "zh-Hant";    break;
		case SystemLanguage.Dutch:      language = "en";    break;
		case SystemLanguage.English:    language = "en";    break;
		case SystemLanguage.French:     language = "fr";    break;
		case SystemLanguage.German:     language = "de";    break;
		case SystemLanguage.Italian:    language = "it";    break;
		case SystemLanguage.Japanese:   language = "ja";    break;
		case SystemLanguage.Korean:     language = "ko";    break;
		case SystemLanguage.Portuguese: language = "pt-br"; break;
		case SystemLanguage.Russian:    language = "ru";    break;
		case SystemLanguage.Spanish:    language = "es";    break;
		case SystemLanguage.Thai:       language = "th";    break;
		case SystemLanguage.Turkish:    language = "tr";    break;
			
		default: language = "en"; break;
		}
		return language;
	}
	public static void setTextTable(Hashtable t){
		textTable = t;
	}
	public static Hashtable getTextTable() {
		return textTable;
	}
}
