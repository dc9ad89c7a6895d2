/*
 * Keeps one UECultivateInfo per storage and cultivation id and fills them from the server's growth
 * data. The whole growth message is stored in GrowthInfo, and each of its entries goes through the
 * per-entry OnReceiveServerInfo, which turns the wire storage id back into a kind and marks the
 * record unlocked. Looking up a record that does not exist yet creates a locked, empty one, so
 * GetCultivateInfo never returns null.
 */
using System.Collections.Generic;

/// <summary>
/// The host's common cultivations by storage and id, updated from the server's growth answers.
/// A storage's id on the wire is its kind plus one.
/// </summary>
public class UECommonCultivateMan
{
    /// <summary>
    /// The outer key is the wire storage id (the kind plus one), and the inner key is the
    /// cultivation id.
    /// </summary>
    private readonly Dictionary<long, Dictionary<long, UECultivateInfo>> mStorages = new Dictionary<long, Dictionary<long, UECultivateInfo>>();

    public uint GetCommonCultivateStorageId(UECommonCultivateDef.CultivateStorageType type)
    {
        // WING (0) becomes 1 and SERVANT (11) becomes 12.
        return (uint)type + 1;
    }

    public static UECommonCultivateDef.CultivateStorageType GetStorageType(long storageId)
    {
        // This is the inverse of GetCommonCultivateStorageId, so 1 gives WING. An id of 0 or above
        // COUNT gives a value outside the named kinds.
        return (UECommonCultivateDef.CultivateStorageType)(storageId - 1);
    }

    public UECultivateInfo GetCultivateInfo(UECommonCultivateDef.CultivateStorageType type, long id)
    {
        Dictionary<long, UECultivateInfo> storage;
        UECultivateInfo info;
        // Because a miss creates the entry, read-only callers such as the red-point checks also
        // add records.
        if (!mStorages.TryGetValue(GetCommonCultivateStorageId(type), out storage))
        {
            storage = new Dictionary<long, UECultivateInfo>();
            mStorages[GetCommonCultivateStorageId(type)] = storage;
        }
        if (!storage.TryGetValue(id, out info))
        {
            // The new record starts locked, with stage, blessing and train at 0.
            info = new UECultivateInfo(type, (uint)id);
            storage[id] = info;
        }
        return info;
    }

    public IEnumerable<UECultivateInfo> GetCultivateInfos(UECommonCultivateDef.CultivateStorageType type)
    {
        Dictionary<long, UECultivateInfo> storage;
        // The Values collection reflects the dictionary itself, so creating a record in this
        // storage while iterating it would break the loop.
        return mStorages.TryGetValue(GetCommonCultivateStorageId(type), out storage) ? storage.Values : (IEnumerable<UECultivateInfo>)new UECultivateInfo[0];
    }

    public void OnReceiveServerInfo(long storageId, long cultivateId, int level, int blessing, int train)
    {
        UECultivateInfo info = GetCultivateInfo(GetStorageType(storageId), cultivateId);
        // Every entry the server sends counts as unlocked, and its values overwrite the earlier
        // ones.
        info.Unlocked = true;
        info.CultivateStage = level;
        info.Blessing = blessing;
        info.Train = train;
    }

    // The whole growth data as the server last sent it on entering.
    public UEGSS2CGeneralGrowthInfo GrowthInfo { get; private set; }

    public void OnReceiveServerInfo(UEGSS2CGeneralGrowthInfo cmd)
    {
        GrowthInfo = cmd;
        // A null infos array changes no record, and records missing from the message keep their
        // previous values.
        for (int i = 0; cmd.infos != null && i < cmd.infos.Length; i++)
        {
            UEGSS2CGeneralGrowthInfo.GrowthInfo info = cmd.infos[i];
            OnReceiveServerInfo(info.lib_id, info.pack_id, info.level, info.blessing, info.train);
        }
    }
}
