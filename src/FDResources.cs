/*
 * Serves localized strings from XML text assets under Resources/Locale. Init lazily fills a
 * default table once and refills the current table whenever the system language changes. GetString
 * looks a key up in the current table, then the default one. The synchronized methods lock on the
 * type.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

public class FDResources : UnityEngine.Object
{
 static Dictionary<String, String> DEFAULT_STRINGS = null;
 static Dictionary<String, String> STRINGS = null;
 static SystemLanguage currentLanguage = SystemLanguage.English;

 /// <summary>
 /// Only Russian is mapped, to the "-ru" suffix; every other language reads the unsuffixed file.
 /// </summary>
 static Dictionary<SystemLanguage, String> languageKeys = InitLanguageKeys();
 static Dictionary<SystemLanguage, String> InitLanguageKeys()
 {
  Dictionary<SystemLanguage, String> dict = new Dictionary<SystemLanguage, String>();
  dict.Add(SystemLanguage.Russian, "ru");
  return dict;
 }

 [MethodImplAttribute(MethodImplOptions.Synchronized)]
 static bool isLocaleChanged()
 {
  if(currentLanguage != Application.systemLanguage)
  {
   currentLanguage = Application.systemLanguage;
   return true;
  }
  return false;
 }

 static void LoadLanguage(SystemLanguage language, Dictionary<String, String> dict)
 {
  String fileName = "Locale/strings";
  String languageKeyValue;
  // The suffix comes from the static currentLanguage, e.g. Russian gives "Locale/strings-ru"; a
  // missing asset falls back to the plain file.
  if(languageKeys.TryGetValue(currentLanguage, out languageKeyValue))
   fileName += "-" + languageKeyValue;

  TextAsset textAsset = (TextAsset) Resources.Load(fileName, typeof(TextAsset));
  if(textAsset == null)
  {
   textAsset = (TextAsset) Resources.Load("Locale/strings", typeof(TextAsset));
  }

  if(textAsset != null)
  {
   XMLReader reader = new XMLReader();

   XMLNode root = reader.read(textAsset.text);

   if(root == null || root.children.Count == 0) return;

   IEnumerator children = root.children.GetEnumerator();

   if(!children.MoveNext()) return;
   // Only the root's first child is read as the string list; each of its children with a name
   // attribute becomes one entry.
   XMLNode resources = (XMLNode)children.Current;

   if( resources == null || resources.children.Count == 0) return;

   children =  resources.children.GetEnumerator();

   while(children.MoveNext())
   {
    XMLNode child = (XMLNode)children.Current;
    String keyName;
    if(child.attributes.TryGetValue("name", out keyName))
    {
     // Removing first lets a repeated name keep its last value instead of throwing.
     dict.Remove(keyName);
     dict.Add(keyName, child.content);
    }
   }

  }
 }

 [MethodImplAttribute(MethodImplOptions.Synchronized)]
 public static void Init()
 {
  if(DEFAULT_STRINGS == null)
  {
   // On the first call currentLanguage still holds its initial English, because isLocaleChanged
   // runs afterwards, so this table comes from the unsuffixed file.
   LoadLanguage(SystemLanguage.English, DEFAULT_STRINGS = new Dictionary<String, String>());
  }

  if(isLocaleChanged() || STRINGS == null)
  {
   LoadLanguage(currentLanguage, STRINGS = new Dictionary<String, String>());
  }
 }

 [MethodImplAttribute(MethodImplOptions.Synchronized)]
 public static String GetString(String key)
 {
  Init();
  String value = String.Empty;
  // A key in neither table returns null, since a failed TryGetValue overwrites value with its
  // default.
  if(!FDResources.STRINGS.TryGetValue(key, out value))
  {
   FDResources.DEFAULT_STRINGS.TryGetValue(key, out value);
  }

  return value;
 }

}
