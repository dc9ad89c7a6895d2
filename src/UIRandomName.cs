/*
 * Generates a random character name from three localized name lists (male, female and neuter),
 * loaded on first use. Six rules combine entries in different ways. Each rule is picked with a
 * probability proportional to how many names it can produce, using cumulative weights built
 * separately for the male and female lists. The host player's Gender selects the list and weights,
 * and a name longer than the district's maximum is re-rolled with the same rule.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using BelraVex;

class UIRandomname
{
    private static List<string> maleNames = new List<string>();
    private static List<string> femaleNames = new List<string>();
    private static List<string> neuterNames = new List<string>();
    /// <summary>
    /// Cumulative thresholds, one per rule, rising to 1; a random value picks the first rule whose
    /// threshold reaches it.
    /// </summary>
    private static float[] randomMaleNameWeight = new float[6];
    private static float[] randomFemaleNameWeight = new float[6];
    private const string maleNamePath = "Config&Language&male_names";
    private const string femaleNamePath = "Config&Language&female_names";
    private const string neuterNamePath = "Config&Language&neuter_names";
    private const int NAME_GEN_METHOD_NUM = 6;
    /// <summary>
    /// RenameInit clears this flag, so the lists are loaded only on the first GetRandomName call.
    /// </summary>
    private static bool isFirstInit = true;
    
    private static void RenameInit()
    {
        // Clearing first keeps entries from doubling if this runs again.
        maleNames.Clear();
        femaleNames.Clear();
        neuterNames.Clear();

        //读配置
        string path = UELanguage.Get().GetLocalizeFilePath(maleNamePath);
        LoadNames(maleNames, path);

        path = UELanguage.Get().GetLocalizeFilePath(femaleNamePath);
        LoadNames(femaleNames, path);
        
        path = UELanguage.Get().GetLocalizeFilePath(neuterNamePath);
        LoadNames(neuterNames, path);

        // Each weight is the number of distinct names a rule can make. Rule 4 pairs two gendered
        // names and is counted as male×(male−1); rule 5 pairs two neuter names and is counted as male×(neuter−1).
        int[] value = new int[6]{
            maleNames.Count,
            neuterNames.Count,
            maleNames.Count * neuterNames.Count,
            maleNames.Count * neuterNames.Count,
            maleNames.Count * (maleNames.Count - 1),
            maleNames.Count * (neuterNames.Count - 1)
        };

        // For example, 3 male and 2 neuter names give counts 3, 2, 6, 6, 6 and 3, totalling 26, so
        // the male thresholds are about 0.115, 0.192, 0.423, 0.654, 0.885 and 1.
        DistributeProbFunction(randomMaleNameWeight, value, NAME_GEN_METHOD_NUM);

        value[0] = femaleNames.Count;
        value[1] = neuterNames.Count;
        value[2] = femaleNames.Count * neuterNames.Count;
        value[3] = femaleNames.Count * neuterNames.Count;
        value[4] = femaleNames.Count * (femaleNames.Count - 1);
        value[5] = femaleNames.Count * (neuterNames.Count - 1);
        DistributeProbFunction(randomFemaleNameWeight, value, NAME_GEN_METHOD_NUM);
        isFirstInit = false;
    }

    /// <summary>
    /// Turns the counts into a running sum divided by the total. The last slot is set to exactly 1
    /// so that a random value of 1 still matches a rule.
    /// </summary>
    private static void DistributeProbFunction(float[] pWeights, int[] pDiscreateValues, int iValueNum)
    {
        int totalValues = 0;
        for (int i = 0; i < iValueNum; ++i)
        {
            totalValues += pDiscreateValues[i];
        }

        pWeights[0] = (float)pDiscreateValues[0] / totalValues;

        for (int i = 1; i < iValueNum - 1; ++i)
        {
            pWeights[i] = pWeights[i - 1] + (float)pDiscreateValues[i] / totalValues;
        }

        pWeights[iValueNum - 1] = 1f;
    }

    private static void LoadNames(List<string> nameList, string filePath)
    {
        string strLine = null;
        TextAsset textData = BelraVex.BelraVexRoot.ResMgr.GetAsset(filePath) as TextAsset;
        if (textData != null)
        {
            UETextFile textFile = new UETextFile(Encoding.UTF8);
            if (textFile.OpenRead(textData.bytes))
            {
                // The loop adds each line read before the next read, skipping only the initial
                // null, so blank lines are kept as names.
                do
                {
                    if (strLine != null)
                    {
                        nameList.Add(strLine);
                    }

                    strLine = textFile.Reader.ReadLine();
                } while (strLine != null);
            }

            textFile.Close();
        }

        // The asset is released whether or not it loaded.
        BelraVex.BelraVexRoot.ResMgr.ReleaseAsset(filePath, true);
    }

    public static string GetRandomName()
    {
        if( isFirstInit )
        {
            RenameInit();
        }

        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host == null)
        {
            return string.Empty;
        }

        string strName = string.Empty;

        // With the example thresholds above, a value of 0.5 picks rule 3: a neuter name followed
        // by a gendered one.
        float value = UnityEngine.Random.Range(0, 1f);

        int iRuleIdx = 0;
        for (int i = 0; i < NAME_GEN_METHOD_NUM; i++)
        {
            // Gender 0 uses the male list and weights; any other value uses the female ones.
            if ((int)host.Gender == 0 )
            {
                if (value <= randomMaleNameWeight[i])
                {
                    iRuleIdx = i;
                    break;
                }
            }
            else
            {
                if (value <= randomFemaleNameWeight[i])
                {
                    iRuleIdx = i;
                    break;
                }
            }
        }

        RandomName(iRuleIdx, (int)host.Gender == 0 ? maleNames : femaleNames, ref strName);

        return strName;
    }

    public static void RandomName(int iRuleIndex, List<string> vecNames, ref string strName)
    {
        // Rules: 0 is one gendered name, 1 is one neuter name, 2 is gendered then neuter, 3 is
        // neuter then gendered, 4 is two different gendered names, and 5 is two different neuter
        // names.
        switch (iRuleIndex)
        {
            case 0:
            {
                strName = vecNames[UnityEngine.Random.Range(0, vecNames.Count)];
            }
            break;
            case 1:
            {
                strName = neuterNames[UnityEngine.Random.Range(0, neuterNames.Count)];
            }
            break;
            case 2:
            {
                strName = vecNames[UnityEngine.Random.Range(0, vecNames.Count)] + neuterNames[UnityEngine.Random.Range(0, neuterNames.Count)];
            }
            break;
            case 3:
            {
                strName = neuterNames[UnityEngine.Random.Range(0, neuterNames.Count)] + vecNames[UnityEngine.Random.Range(0, vecNames.Count)];
            }
            break;
            case 4:
            {
                // Draws until the second index differs, so the list needs at least two entries for
                // this rule to return.
                int iFirstName = UnityEngine.Random.Range(0, vecNames.Count);
                while (true)
                {
                    int iSecondName = UnityEngine.Random.Range(0, vecNames.Count);
                    if (iFirstName != iSecondName)
                    {
                        strName = vecNames[iFirstName] + vecNames[iSecondName];
                        break;
                    }
                }
            }
            break;
            case 5:
            {
                int iFirstName = UnityEngine.Random.Range(0, neuterNames.Count);
                while (true)
                {
                    int iSecondName = UnityEngine.Random.Range(0, neuterNames.Count);
                    if (iFirstName != iSecondName)
                    {
                        strName = neuterNames[iFirstName] + neuterNames[iSecondName];
                        break;
                    }
                }
            }
            break;
            // Any other rule index returns with strName unchanged.
            default:
            return;
        }

        // 如果当前名字的长度超过了客户端和服务器允许输入的长度限制 就重random
        if( strName.Length > UEDistrictConf.GetMaxNameLen())
            RandomName( iRuleIndex, vecNames , ref strName );
    }
}
