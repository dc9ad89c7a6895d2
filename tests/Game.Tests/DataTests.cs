/*
 * Checks the game's data loading end to end: InitGame builds the resource root and runs
 * UEGame.Init, then the tests read back shipped templates, skills, XML configs and strings, or
 * break a copy of the resource folder to see loading refuse it. Every test that calls InitRoot
 * tears it down with DestroyRoot in finally, and the tests that change Resources.RootPath or the
 * culture restore them there too, because the next test in the collection inherits these statics.
 * The tests that break files work on a temporary copy made by CopyDir, so the shipped files stay
 * as they are.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using BelraVex;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // UEGame.Init fills static singletons (the resource root, the XML configs, UIManager): one at a time.
    [Collection("Network")]
    public class DataTests
    {
        /// <summary>
        /// Returns the game whether or not Init succeeded; callers decide from ok.
        /// </summary>
        private static UEGame InitGame(out bool ok)
        {
            BelraVexRoot.InitRoot(RES_LOAD_TYPE.RESLOAD_FROM_RESOURCES, false);
            UEGame game = new UEGame();
            ok = game.Init();
            return game;
        }

        [Fact]
        public void Init_LoadsTheShippedData()
        {
            try
            {
                bool ok;
                UEGame game = InitGame(out ok);
                Assert.True(ok);

                DATA_TYPE type;
                Assert.IsType<EQUIPMENT_ESSENCE>(game.DataMan.GetData(1001, ID_SPACE.ID_SPACE_ESSENCE, out type));
                Assert.Equal(DATA_TYPE.DT_EQUIPMENT_ESSENCE, type);
                Assert.Equal(DATA_TYPE.DT_GEM_ESSENCE, game.DataMan.GetDataType(2001, ID_SPACE.ID_SPACE_ESSENCE));
                Assert.Equal(DATA_TYPE.DT_COMMON_MATERIAL_ESSENCE, game.DataMan.GetDataType(5001, ID_SPACE.ID_SPACE_ESSENCE));
                WING_CONFIG wing = (WING_CONFIG)game.DataMan.GetData(3001, ID_SPACE.ID_SPACE_CONFIG, out type);
                // The model path comes back with & between folders, the same form as the
                // "Data&skills" name SkillsMan.LoadData takes below.
                Assert.Equal("Models&Wing&wing_feather", game.DataMan.GetPathByID(wing.file_model));
                // The wing's upgrade_tid names another template, and the test resolves it in the
                // config space as well.
                Assert.IsType<WING_UPGRADE_CONFIG>(game.DataMan.GetData(wing.upgrade_tid, ID_SPACE.ID_SPACE_CONFIG, out type));
                Assert.IsType<HORCRUX_CONFIG>(game.DataMan.GetData(4001, ID_SPACE.ID_SPACE_CONFIG, out type));
                Assert.IsType<LATTICE_HORCRUX_CONFIG>(game.DataMan.GetData(4101, ID_SPACE.ID_SPACE_CONFIG, out type));
                // The same id 1001 that is an essence gives null and DT_INVALID in the config
                // space, because each space is looked up separately.
                Assert.Null(game.DataMan.GetData(1001, ID_SPACE.ID_SPACE_CONFIG, out type));
                Assert.Equal(DATA_TYPE.DT_INVALID, type);

                // display_name is an id into the skill text table, resolved through DataMan.
                Assert.Equal("Slash", game.DataMan.GetSkillTextByID(game.SkillDataMan.GetEssence(1).display_name));
                Assert.Equal(200, game.SkillDataMan.GetLearn(1).upgradeMoney[1]);
                Assert.False(game.SkillDataMan.IsPassiveSkill(1));

                UEXmlConfigMan xml = UEXmlConfigMan.GetInstance();
                Assert.Equal("Riverside Town", xml.GetConfig<UEInstance>(UEXmlConfigMan.ConfigType.Instance).GetInstanceInfo(1).Name);
                Assert.NotNull(xml.GetConfig<UEInstance>(UEXmlConfigMan.ConfigType.Instance).GetInstanceInfo(0));
                Assert.NotNull(xml.GetConfig<UELoginRoleConf>(UEXmlConfigMan.ConfigType.LoginRole).GetCreateRoleInfo(1, 1));
                Assert.Equal("#L#", xml.GetConfig<UEClientSpecialConf>(UEXmlConfigMan.ConfigType.UEClientSpecialConf).LuaTableKeyMark);
                Assert.Equal("Not enough gold.", game.GlobalStrMap.GetString("NOT_ENOUGH_MONEY"));
                // GlobalStrMap itself gives null for a missing key, with no fallback to the key.
                Assert.Null(game.GlobalStrMap.GetString("NO_SUCH_KEY"));
            }
            finally
            {
                BelraVexRoot.DestroyRoot();
            }
        }

        // A machine whose culture writes a decimal comma reads the configs' decimal points as written.
        [Fact]
        public void Init_UnderADecimalCommaCulture_ReadsTheConfigsDecimals()
        {
            // Saved so that finally can restore it, since the culture set below would otherwise
            // carry into later tests on this thread.
            CultureInfo culture = CultureInfo.CurrentCulture;
            try
            {
                CultureInfo.CurrentCulture = new CultureInfo("de-DE");
                bool ok;
                InitGame(out ok);
                Assert.True(ok);
                UEHomeInstanceConf homes = UEXmlConfigMan.GetInstance().GetConfig<UEHomeInstanceConf>(UEXmlConfigMan.ConfigType.HomeInstanceConf);
                // Under de-DE, float.Parse("0.5") gives 5, because '.' is that culture's group
                // separator; 0.5 here shows the configs were parsed independently of the current
                // culture.
                Assert.Equal(0.5f, homes.houseInfo[0].cellLength);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
                BelraVexRoot.DestroyRoot();
            }
        }

        // GetString falls back to the key: a literal key of the code with no line in the table shows as itself.
        // Inside UEGlobal the call needs no class name.
        [Fact]
        public void EveryLiteralKeyOfTheCodeHasItsText()
        {
            string root = AppContext.BaseDirectory;
            // Walks up from the test binaries to the first folder that holds src; if there is
            // none, GetDirectoryName reaches null and Path.Combine throws, failing the test.
            while (!Directory.Exists(Path.Combine(root, "src")))
            {
                root = Path.GetDirectoryName(root);
            }
            HashSet<string> table = new HashSet<string>();
            foreach (string line in File.ReadAllLines(Path.Combine(Resources.RootPath, "Config", "Language", "global_text.txt")))
            {
                // The key is the text before the first tab, and a line with no tab adds the whole
                // line.
                table.Add(line.Split('\t')[0]);
            }
            List<string> missing = new List<string>();
            foreach (string file in Directory.GetFiles(Path.Combine(root, "src"), "*.cs", SearchOption.AllDirectories))
            {
                // In UEGlobal.cs a bare GetString( call counts as well, but not one preceded by a
                // letter, digit, underscore or dot, so Foo.GetString or MyGetString is not picked
                // up.
                string call = Path.GetFileName(file) == "UEGlobal.cs" ? "(?:UEGlobal\\.|(?<![\\w.]))" : "UEGlobal\\.";
                // Group 1 is the key, a literal of word characters followed by ',' or ')', so
                // UEGlobal.GetString("NOT_ENOUGH_MONEY") matches, but a key built at run time or
                // one containing a space does not.
                foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(File.ReadAllText(file), call + "GetString\\(\\s*\"(\\w+)\"\\s*[,)]"))
                {
                    if (!table.Contains(m.Groups[1].Value))
                    {
                        missing.Add(m.Groups[1].Value);
                    }
                }
            }
            // On failure xUnit prints the collection, which lists the missing keys.
            Assert.Empty(missing);
        }

        [Theory]
        [InlineData("Data/skills.bytes")]
        public void Init_FailsWithoutARequiredFile(string file)
        {
            string root = Resources.RootPath;
            // A fresh GUID gives each run its own folder under the temp path.
            string copy = Path.Combine(Path.GetTempPath(), "DataTests" + Guid.NewGuid().ToString("N"));
            try
            {
                CopyDir(root, copy);
                // Only the named file is removed, so a false result can be blamed on that file.
                File.Delete(Path.Combine(copy, file));
                Resources.RootPath = copy;
                bool ok;
                InitGame(out ok);
                Assert.False(ok);
            }
            finally
            {
                // Teardown undoes the setup in reverse order: root, then path, then the copy.
                BelraVexRoot.DestroyRoot();
                Resources.RootPath = root;
                Directory.Delete(copy, true);
            }
        }

        // DataMan keeps one template an id in each id space (essences, configs, talks): a shipped
        // template whose id another of its space takes would never be found.
        [Fact]
        public void ShippedTemplates_EachIdStandsForOneTemplateOfItsSpace()
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(Resources.RootPath, "Data", "elements.xml"));
            HashSet<string> seen = new HashSet<string>();
            foreach (XmlNode node in doc.DocumentElement.ChildNodes)
            {
                XmlElement elem = node as XmlElement;
                // Path elements and elements whose names end in Text are left out of the check.
                if (elem == null || elem.Name == "Path" || elem.Name.EndsWith("Text"))
                {
                    continue;
                }
                // TALK_PROC goes to the talk space, names ending in _ESSENCE to the essence space,
                // and the rest to config; e.g. EQUIPMENT_ESSENCE with id 1001 gives
                // "essence:1001", which can coexist with "config:1001".
                string space = elem.Name == "TALK_PROC" ? "talk" : (elem.Name.EndsWith("_ESSENCE") ? "essence" : "config");
                // HashSet.Add returns false on a repeat, and the message names the element and the
                // id that repeated.
                Assert.True(seen.Add(space + ":" + elem.GetAttribute("id")), elem.Name + " " + elem.GetAttribute("id"));
            }
        }

        [Fact]
        public void SkillData_OfAnotherVersion_IsRefused()
        {
            string root = Resources.RootPath;
            string copy = Path.Combine(Path.GetTempPath(), "DataTests" + Guid.NewGuid().ToString("N"));
            try
            {
                CopyDir(root, copy);
                string skills = Path.Combine(copy, "Data", "skills.bytes");
                byte[] bytes = File.ReadAllBytes(skills);
                // The first byte is read as the format version, and one past SKILLDATA_VERSION has
                // to be refused.
                bytes[0] = (byte)(SkillExpTypes.SKILLDATA_VERSION + 1);
                File.WriteAllBytes(skills, bytes);
                Resources.RootPath = copy;
                // Only the resource root is set up, not the whole game, so SkillsMan is tested on
                // its own.
                BelraVexRoot.InitRoot(RES_LOAD_TYPE.RESLOAD_FROM_RESOURCES, false);

                SkillsMan man = new SkillsMan();
                // A refused file leaves nothing loaded behind, so GetEssence(1) stays null.
                Assert.False(man.LoadData("Data&skills"));
                Assert.Null(man.GetEssence(1));
            }
            finally
            {
                BelraVexRoot.DestroyRoot();
                Resources.RootPath = root;
                Directory.Delete(copy, true);
            }
        }

        private static void CopyDir(string from, string to)
        {
            foreach (string dir in Directory.GetDirectories(from, "*", SearchOption.AllDirectories))
            {
                Directory.CreateDirectory(dir.Replace(from, to));
            }
            // This is needed when from has no subfolders, since the loop above creates to only as
            // the parent of a subfolder.
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            {
                // Each file goes to the same relative place under to, which is derived by
                // replacing from in its path.
                File.Copy(file, file.Replace(from, to));
            }
        }
    }
}
