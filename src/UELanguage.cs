/*
 * Tracks which language the game uses, saving the choice in PlayerPrefs and reading it back lazily
 * the first time it is asked for. It also keeps a list of supported languages, loaded from a text
 * file, with a fallback when that file gives nothing. The chosen language shapes localized file
 * paths: a file name gets the language name plus an underscore as a prefix, and prefix checks
 * recognise such files. Fixed switch tables give the language picker its own text in each
 * language. Callers share one static instance from Get.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using BelraVex;

// language support
public class UELanguage
{
    /// <summary>
    /// Once true, GetCurLanguage returns the cached value and no longer reads PlayerPrefs.
    /// </summary>
    private bool mSelectionLoaded = false; // 設定檔是否已經讀取
    private const string LANGUAGE_SELECTION_KEY = "LanguageSelect";
    /// <summary>
    /// The getter replaces this initial value when it first loads, unless SetCurLanguage runs
    /// before that, so callers never see it directly.
    /// </summary>
    private LANGUAGE mCurLanguage = LANGUAGE.zhcn;

    private List<LANGUAGE> mLstSupportLanguage = new List<LANGUAGE>(); // 工程裡面支援的語焉列錶
    // instance
    private static UELanguage mInstance = new UELanguage();

    public UELanguage() { }

    /// <summary>
    /// Returns the one instance that is created when the class is first used; the public
    /// constructor can still make separate instances that do not share state.
    /// </summary>
    public static UELanguage Get() { return mInstance; }

    // 工程裡面支援的語焉列錶
    public List<LANGUAGE> GetSupportLanguages() { return this.mLstSupportLanguage; }

    // get current langauge
    public LANGUAGE GetCurLanguage()
    {
        if (this.mSelectionLoaded == false)
        {
            // PlayerPrefs returns an empty string when the key was never saved, which leads to the
            // def branch below.
            string tmp = PlayerPrefs.GetString(LANGUAGE_SELECTION_KEY);
            if (string.IsNullOrEmpty(tmp) == true)
            {
                this.mCurLanguage = LANGUAGE.def;
            }
            else
            {
                try
                {
                    // The stored text must match an enum member name as written by SetCurLanguage;
                    // a bad value is logged and falls back to def without being cleared from
                    // storage.
                    this.mCurLanguage = (LANGUAGE)Enum.Parse(typeof(LANGUAGE), tmp);
                }
                catch (Exception e)
                {
                    this.mCurLanguage = LANGUAGE.def;
                    UELogMan.LogError(e.ToString() + "\n", LoggerFile.LF_DEFAULT);
                }
            }
            this.mSelectionLoaded = true;
        }

        return this.mCurLanguage;
    }

    // set current language
    public void SetCurLanguage(LANGUAGE lan)
    {
        this.mCurLanguage = lan;
        // Marking the selection as loaded stops a later GetCurLanguage from reading PlayerPrefs
        // again over the value just set.
        if (this.mSelectionLoaded == false)
        {
            this.mSelectionLoaded = true;
        }
        // Saved as the enum name so GetCurLanguage can parse it back with Enum.Parse.
        PlayerPrefs.SetString(LANGUAGE_SELECTION_KEY, this.mCurLanguage.ToString());
    }

    // 讀取工程裡面語焉列錶
    public bool LoadSupportLanguageList(string filePath)
    {
        bool b = false;

        this.mLstSupportLanguage.Clear();
        UEEditTextFile localFile = new UEEditTextFile(Encoding.UTF8);
        if (localFile.OpenRead(filePath) == true)
        {
            string content = localFile.Reader.ReadToEnd();
            // Splitting on both separators with RemoveEmptyEntries means CRLF files give one entry
            // per line and no blank entries.
            string[] srcs = content.Split(new string[] { "\n", "\r" }, StringSplitOptions.RemoveEmptyEntries);
            if (srcs == null || srcs.Length < 1)
                localFile.Close();
            for (int i = 0; i < srcs.Length; ++i)
            {
                if (string.IsNullOrEmpty(srcs[i]) == false)
                {
                    try
                    {
                        // Each line must be an exact enum member name; a line that fails is logged
                        // and skipped, and the rest still load.
                        this.mLstSupportLanguage.Add((LANGUAGE)Enum.Parse(typeof(LANGUAGE), srcs[i]));
                    }
                    catch (Exception e)
                    {
                        UELogMan.LogError(e.ToString() + "\n", LoggerFile.LF_DEFAULT);
                    }
                }
            }
            localFile.Close();

            b = this.mLstSupportLanguage.Count > 0;
        }
        else
        {
            localFile.Close();
        }

        // If the file did not open or no line parsed, the district configuration's list is used
        // instead, so this method returns true on every path.
        if (b == false)
        {
            this.mLstSupportLanguage = UEDistrictConf.GetSupportLanguageList();
            b = true;
        }
        return b;
    }

    // 根據當前使用語焉獲取本地化文件路徑
    public string GetLocalizeFilePath(string path)
    {
        if (string.IsNullOrEmpty(path) == true)
            return string.Empty;

        // 根據現在語焉，獲取此編焉對應的目錄結構
        if (this.GetCurLanguage() != LANGUAGE.def)
        {
            string root = string.Empty;
            string file = string.Empty;
            string ext = string.Empty;
            BelraVexFileUtil.SplitPathName(path, ref root, ref file, ref ext);
            // The pieces are joined in the order root, ext, language name, underscore, file; for
            // en the file part becomes "en_" followed by the original file.
            path = (root + ext + this.GetCurLanguage().ToString() + "_" + file);
        }

        return path;
    }

    // 根據語言編碼獲取語言名詞-固有（玩家看見的name）
    public string GetLanguageName(LANGUAGE lan)
    {
        string text = string.Empty;
        // There is no default case, so any value not listed here, like def, gives an empty string.
        switch (lan)
        {
            case LANGUAGE.def: text = string.Empty; break;
            case LANGUAGE.zhcn: text = "简体中文"; break;
            case LANGUAGE.zhtw: text = "繁体中文"; break;
            case LANGUAGE.ar: text = "عربية\u200E لغة"; break;
            case LANGUAGE.th: text = "ภาษาไทย"; break;
            case LANGUAGE.id: text = "Bahasa Indonesia"; break;//印尼语，印尼文，拉丁化印尼语，ISO6393号：ind
            case LANGUAGE.en: text = "English"; break;
            case LANGUAGE.ru: text = "Русский язык"; break;//俄文，是斯拉夫语族的其中一种语言
        }
        return text;
    }

    // 根據語言編碼獲取更換語言時的提示文案
    public string GetTitleText(LANGUAGE lan)
    {
        string text = string.Empty;
        switch (lan)
        {
            case LANGUAGE.def: text = string.Empty; break;
            case LANGUAGE.zhcn: text = "请选择游戏语言"; break;
            case LANGUAGE.zhtw: text = "請選擇遊戲語言"; break;
            case LANGUAGE.ar: text = "الرجاء اختيار لغة اللعبة"; break;
            case LANGUAGE.th: text = "โปรดเลือกภาษา"; break;
            case LANGUAGE.id: text = "Silahkan pilih bahasa"; break;
            case LANGUAGE.en: text = "Please select language"; break;
            case LANGUAGE.ru: text = "Пожалуйста, выберите Игра язык"; break;
        }
        return text;
    }

    // 根據語言編碼獲取更換語言時確認按鈕名詞
    public string GetOKText(LANGUAGE lan)
    {
        string text = string.Empty;
        switch (lan)
        {
            case LANGUAGE.def: text = string.Empty; break;
            case LANGUAGE.zhcn: text = "确定"; break;
            case LANGUAGE.zhtw: text = "確定"; break;
            case LANGUAGE.ar: text = "\u00A0تأكيد"; break;
            case LANGUAGE.th: text = "การยืนยัน"; break;
            case LANGUAGE.id: text = "menentukan"; break;
            case LANGUAGE.en: text = "OK"; break;
            case LANGUAGE.ru: text = "Подтвердить"; break;
        }
        return text;
    }

    /// <summary>
    /// Returns the notice telling players that changing language means reinstalling the app; def
    /// and unlisted values give an empty string.
    /// </summary>
    public string GetTipText(LANGUAGE lan)
    {
        string text = string.Empty;
        switch (lan)
        {
            case LANGUAGE.def: text = string.Empty; break;
            case LANGUAGE.zhcn: text = "如果想更换语言，请卸载后重新安装应用。"; break;
            case LANGUAGE.zhtw: text = "如果想更換語言請卸載後重新安裝應用。"; break;
            case LANGUAGE.ar: text = "إذا كنت تريد استبدال لغة يرجى إلغاء تثبيت وإعادة تثبيت التطبيق"; break;
            case LANGUAGE.th: text = "เมื่อเลือกภาษาไปแล้ว หากคุณต้องการเปลี่ยนภาษาอีกครั้ง ต้องลบเกมลงใหม่"; break;
            case LANGUAGE.id: text = "Jika sudah memilih tapi ingin mengganti dengan bahasa yang lain, silahkan install ulang kembali."; break;
            case LANGUAGE.en: text = "When already choose language but want to change language again, please re-install."; break;
            case LANGUAGE.ru: text = "Если хотите заменить язык, пожалуйста, удалить и переустановить применение"; break;
        }

        return text;
    }

    // 檢查文件名是否屬於當前語焉支援文件類型
    public bool IsCurLanguageLocalizeFilePath(string filepath)
    {
        if (string.IsNullOrEmpty(filepath) == true)
            return false;

        // With def selected, every non-empty path counts as belonging to the current language.
        if (this.GetCurLanguage() != LANGUAGE.def)
        {
            string root = string.Empty;
            string file = string.Empty;
            string ext = string.Empty;
            BelraVexFileUtil.SplitPathName(filepath, ref root, ref file, ref ext);
            // Checks only the file part from SplitPathName; with en selected, "en_menu" matches
            // and "zhcn_menu" does not.
            if (file.StartsWith(this.GetCurLanguage().ToString()) == true)
                return true;
            return false;
        }
        return true;
    }

    // 檢查文件名是否屬於語焉支援文件類型
    public bool IsMultiLanguageFileName(string filename)
    {
        if (string.IsNullOrEmpty(filename) == true)
            return false;

        // Walks the enum by integer value from zhcn to ru inclusive, so this relies on the enum's
        // declared order; a member outside that range is never checked.
        for (int i = (int)LANGUAGE.zhcn; i <= (int)LANGUAGE.ru; ++i)
        {
            string n = ((LANGUAGE)i).ToString();
            if (filename.StartsWith(n) == true)
                return true;
        }
        return false;
    }
}
