/*
 * Singleton that loads key=value localization lines for the device language and maps base fonts to
 * language-specific ones. AfterInitInstance reads the file through MoveFileTopresistPath and
 * CheckFileByPath, fills localStrs, then builds fontsRelate from the serialized fonts. GetStr and
 * GetLocalFont only read those tables and return their input unchanged when nothing matches.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Threading;
using System.IO;
using System;
using System.Linq;

public class LocalizationController : Singleton<LocalizationController>
{
	protected string sysLanguage;
    public string SysLanguage {
        get {
            return sysLanguage;
        }
        protected set
        {
            sysLanguage = value;
        }
    }

    [Serializable]
    public class FontLocal
    {
        public Font font;
        [Serializable]
        public struct LFont
        {
            public string language;
            public Font font;
        }

        public LFont[] lFont;
    }
    [SerializeField]
    protected FontLocal[] fonts;

	protected Dictionary<string, string> localStrs = new Dictionary<string, string>();

    protected  Dictionary<Font,Font> fontsRelate = new Dictionary<Font, Font>(); 

	private string fileLocals = string.Empty;


    private void MoveFileTopresistPath()
    {
        SystemLanguage language = Application.systemLanguage;
        
        SysLanguage = language.ToString();
        // The file name follows the SystemLanguage enum name; English gives
        // Localization/Localization_English.xml.
        string filePath = Path.Combine(Application.streamingAssetsPath, "Localization/Localization_" + SysLanguage + ".xml");
        try
        {
            CheckFileByPath(filePath);
        }
        catch (Exception e)
        {

        }
        // A failed read is swallowed above and leaves fileLocals empty, so both a missing and an
        // empty language file fall back to Localization.xml.
        if(fileLocals.Length == 0 )
        {
            //if no sys language or no locals in file. setup text default end of file
            filePath = Path.Combine(Application.streamingAssetsPath, "Localization/Localization.xml");
            CheckFileByPath(filePath);
        }
    }

    void CheckFileByPath(string filePath)
    {
        //Android extract file
        if (filePath.Contains("://"))
        {
            WWW www = new WWW (filePath);
            while(!www.isDone)
                Thread.Sleep(20);
            fileLocals = www.text;
        } 
        //Windows case
        else 
        {
            fileLocals = File.ReadAllText (filePath);
        }
    }

    public override void AfterInitInstance() 
    {
        int loadLines = 0;
        MoveFileTopresistPath();

        
        string[] strs = fileLocals.Split('\n');
        foreach (var item in strs) {
			
			try{
				if(item.Length < 3)
					continue;
				if(item.Length >=2 && item[0] == '/' && item[1]=='/')	
					continue;
				string[] param = new string[2];
                // Example: "a = b = c" becomes "a=b=c", giving key "a" and value "b=c". A line
                // without '=' throws in Substring and a repeated key throws in Add; the catch
                // skips both, so the first occurrence of a key wins.
                string paramLine = item.Replace(" = ", "=");
                int equal = paramLine.IndexOf('=');
                param[0] = paramLine.Substring(0, equal);
                param[1] = paramLine.Substring(equal+1);
                // Escaped \n sequences in values become real line breaks.
                localStrs.Add( param[0], param[1].Replace("\\n", "\n"));
                loadLines++;
			}
			catch(Exception e)
			{}
		}
		Debug.Log ("LocalizationController: " + loadLines + " lines loaded");
        //relate fonts
        foreach (var item in fonts)
        {
            Font _tmpFont = null;
            foreach (FontLocal.LFont lf in item.lFont)
            {
                if(lf.language == SysLanguage)
                {
                    _tmpFont = lf.font;
                    break;
                }
            }
            // Each base font maps to the first variant listed for SysLanguage, or to itself; two
            // entries with the same base font make Add throw.
            if(_tmpFont == null)
            {
                _tmpFont = item.font;
            }
            fontsRelate.Add(item.font, _tmpFont);
        }
	}
    // Use this for initialization
    void Awake()
    {
        InitInstance();
    }
    public Font GetLocalFont(Font font)
    {
        if (fontsRelate.ContainsKey(font))
        {
            return fontsRelate[font];
        }
        return font;
    }

    public string GetStr(string strID, string tag)
    {
        // Example: GetStr("LEVEL_{*}", "3") looks up "LEVEL_3", and an unknown key returns that
        // substituted text.
        if (strID.Length > 3 && strID[strID.Length - 1] == '}')
        {
            strID = strID.Replace("{*}",tag);
        }
        string tstr;
        if (localStrs.TryGetValue(strID,out tstr))
            return tstr;
        return strID;
    }

    public string GetStr(string strID)
    {
        string tstr;
        if (localStrs.TryGetValue(strID, out tstr))
            return tstr;
        return strID;
    }
}
